using UnityEngine;

/// <summary>
/// Drives a traffic vehicle forward, or the other way on a two-way lane, and returns it to the
/// pool once it falls 50 behind the player.
/// </summary>
public class MovingAICar : MonoBehaviour
{
	public bool Istwoway;

	public GameObject Rampobj;//the ramp this vehicle carries, if any

	public float Speed = 20;

	public AudioSource Vehiclesound;

	Rigidbody _Rigidbody;

	void Awake ()
	{
		_Rigidbody = GetComponent<Rigidbody> ();
	}

	void FixedUpdate ()
	{
		_Rigidbody.velocity = (Istwoway ? Vector3.back : Vector3.forward) * Speed;

		if (transform.position.z < Gamecontrol.Obj.transform.position.z - 50) {
			gameObject.SetActive (false);
			AIvehilcecontrol.Obj.Poolvehicles.Add (gameObject);
		}
	}

	public void Muteallsounds ()
	{
		Vehiclesound.Stop ();
	}
}
