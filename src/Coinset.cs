using UnityEngine;

/// <summary>
/// A set of coins (its children). A picked-up coin is shrunk to zero; while the magnet is on,
/// coins ahead of the player fly to it through Coinpool.
/// </summary>
public class Coinset : MonoBehaviour
{
	Transform[] Coins;

	Vector3[] Coinscales;

	void Awake ()
	{
		Coins = new Transform[transform.childCount];
		Coinscales = new Vector3[Coins.Length];
		for (int i = 0; i < Coins.Length; i++) {
			Coins [i] = transform.GetChild (i);
			Coinscales [i] = Coins [i].localScale;
		}
	}

	public void Resetelements ()
	{
		for (int i = 0; i < Coins.Length; i++) {
			Coins [i].localScale = Coinscales [i];
			Coins [i].gameObject.SetActive (true);
		}
	}

	void Update ()
	{
		if (!Gamecontrol.Magnetpower) {
			return;
		}

		for (int i = 0; i < Coins.Length; i++) {
			float ahead = Coins [i].position.z - Gamecontrol.Obj.transform.position.z;

			if (Coins [i].gameObject.activeSelf && Coins [i].localScale != Vector3.zero && ahead >= 0 && ahead <= 30) {
				Coins [i].localScale = Vector3.zero;
				Coinpool.Obj.Enablecoinnow (Coins [i].position);
			}
		}
	}
}
