/*
 * Turns a pickup into a booster or a magnet each time it is enabled, then checks the player's
 * distance every two seconds. Once it falls 50 units behind the player it hides itself, and once
 * it is more than 50 units ahead it is pushed forward every frame, frozen while the game is
 * stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Checkbooster : MonoBehaviour {

	public Rigidbody _Currentboosterrigidbody;
	bool Movenow;

	public GameObject Boosterobj,Magnetobj;

	GameObject Playerobj;

	Vector3 currentpos,Playerpos;
	// Use this for initialization
	void Start () {
		
		if(Gamecontrol.Obj)
			 Playerobj = Gamecontrol.Obj.gameObject;
		

		}
	
	void OnEnable () {
		
		Movenow = false;

					InvokeRepeating("CheckPlayerDistance", 1f, 2f);

		// Integer Range gives 1 to 9, so 1 to 4 (four in nine) pick the booster.
		if(Random.Range(1, 10) < 5)
			{
				Magnetobj.SetActive(false);
				Boosterobj.SetActive(true);
				transform.tag = "Booster" ;
			}
					else
					{
						Magnetobj.SetActive(true);
						Boosterobj.SetActive(false);
						transform.tag = "Magnet";
					}
		
	}
	
	// Update is called once per frame
	void LateUpdate () {

		if(Gamecontrol.Gamestopnow)
		{
			_Currentboosterrigidbody.isKinematic = true;
			return;
		}

		_Currentboosterrigidbody.isKinematic = false;
		if(Movenow)
			{

				 _Currentboosterrigidbody.velocity = Vector3.forward * 25f;
			}
			
	}


	void CheckPlayerDistance()
	{
			
		  currentpos = transform.position;
		  Playerpos = Playerobj.transform.position;
		
			if (currentpos.z < Playerpos.z - 50f )
			{
				
				// Cancelled here so the next OnEnable starts a single repeating check.
				CancelInvoke("CheckPlayerDistance");
					gameObject.SetActive(false);

			}
			if (currentpos.z > Playerpos.z + 50f  )
					{
							Movenow = true;
					}
	}
} 
