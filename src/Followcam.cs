using UnityEngine;

/// <summary>
/// Places the camera a fixed Distance behind and Height above the target on world axes, ignoring
/// the target's rotation.
/// </summary>
public class Followcam : MonoBehaviour 
{
	public float Distance = 0f;

	public float Height = 0f;

	public GameObject Playeobj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Playeobj must be assigned or this throws every frame.
		Vector3 pos = Playeobj.transform.position;
		pos.z -= Distance;
		pos.y += Height;


		transform.position = pos;
	}
}
