/*
 * Keeps a pool of ten coin objects loaded from Resources and pulls every active one toward the
 * player each frame. Enablecoinnow activates the first idle coin at a given position, and does
 * nothing when all ten are active. Playerobj is taken from Gamecontrol.Obj in Start.
 */
using UnityEngine;

public class Coinpool : MonoBehaviour
{

	public static Coinpool Obj;

	public GameObject Playerobj;

	public GameObject Coinprefab;

	public GameObject[] Allcoins;

	void Awake ()
	{
		Obj = this;
	}
	void Start()
	{
		if (Gamecontrol.Obj) {
			Playerobj = Gamecontrol.Obj.gameObject;
		}
		Allcoins = new GameObject[10];
		for (int i = 0; i < Allcoins.Length; i++) {
			Allcoins[i] = Instantiate ((Resources.Load ("Coinobj")) as GameObject);
			Allcoins[i].SetActive (false);
		}
	}
	void LateUpdate()
	{
		for (int i = 0; i < Allcoins.Length; i++) {
			if (Allcoins [i].activeSelf) {
				Allcoins [i].transform.position = Vector3.Lerp(Allcoins [i].transform.position,Playerobj.transform.position,10 * Time.deltaTime);
			}
		}
	}

	public void Enablecoinnow(Vector3 pos)
	{
		for (int i = 0; i < Allcoins.Length; i++) {
			if (!Allcoins [i].activeSelf) {
				Allcoins [i].SetActive (true);
				Allcoins [i].transform.position = pos;
				Allcoins [i].transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				break;
			}
		}
	}
}
