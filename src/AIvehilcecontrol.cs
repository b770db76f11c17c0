/*
 * Keeps traffic, coin sets and boosters appearing ahead of the player's z. Start sets spawn
 * intervals from the two-way mode, places ten starting vehicles and schedules three repeating
 * checks. Those checks spawn only while the player's rigidbody moves faster than 30. Moretraffic
 * shortens the vehicle interval and gap every minute. Each kind of object is instantiated from
 * Resources up to a limit, after which existing ones are moved ahead and reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIvehilcecontrol : MonoBehaviour {
		
		public List<GameObject> Allvehilces;
		public List<GameObject> Coinsets;
		public List<GameObject> Boosters;
		public List<GameObject> Poolvehicles;
		public List<int> Vehicleindex;
		
		public List<Rigidbody> Allvehiclesrigidbodies;

		
		public GameObject Playerobj;
		Rigidbody Playerrigidbody;
		
		public static AIvehilcecontrol Obj;
		
		Vector3 pos;
		/// <summary>
		/// These are the lanes for two-way mode; one-way mode picks any x between -Playerposx and
		/// Playerposx.
		/// </summary>
		float [] playerposxrandomvalues={-4f,-2f,0f,2f,4f};
		
		float prevrandomposx;
		
		public float Playerposx=4f;
		
		public float AIgeneratetime=1f;
		
		float randomgap=40f;
		
		float reducetimenow=0.15f;
		
		bool Createsidebyside=true;
		
		float offsetvalue;
		
		public static bool Istwoway;
		
		Vector3 coinpos;
		
		Vector3 Boosterpos;
		
		Vector3 Currentboosterpos;
		
		float Boosteraddeddistance=800f;
		
		bool Stopcreatingcoins;
		
		bool Stopcreatingboosters;
		
		int number;
		
		int totalVehiclesInResources=15;
		
		
		void Awake(){
				
				
				Obj=this;
				
				Istwoway=Menupage.Checkistwoway;
				
				
		}
		
		
		
				// Use this for initialization
		void Start () {
				
				
				
				AIgeneratetime=1f;
				
				
				if(Istwoway){
						AIgeneratetime=0.8f;
				}
				
				if(Gamecontrol.Obj){
						Playerobj=Gamecontrol.Obj.gameObject;
				}
				
				Playerrigidbody=Playerobj.GetComponent<Rigidbody>();
				
				// InvokeRepeating fixes its interval at this call, which is why Moretraffic
				// cancels and reschedules it.
				InvokeRepeating("CheckPlayerspeed",1f,AIgeneratetime);
				
				InvokeRepeating("CheckBoosters",1f,5f);
				
				InvokeRepeating("Moretraffic",1f,60f);

				
				
				CreateInitialAIplayers();
				
				
				// These are set after scheduling, but Moretraffic first runs a second later, so it
				// already uses the two-way values.
				if(Istwoway){
						
						randomgap=50f;
						reducetimenow=0.05f;
						
				}
				
				
		}
		
		void CheckPlayerspeed(){
				
				if(Playerrigidbody.velocity.magnitude>30f){
						
						CreatePlayernow();
						
						Createcoins();

				}
		}
		
		
		
		
		void CheckBoosters(){
				
				if(Playerrigidbody.velocity.magnitude>30f){
						
						
						
						CreateBoosters();
						
				
				}
		}
		
		// Update is called once per frame
		void Update () {
		
				
				// Space also triggers an immediate traffic step.
				if(Input.GetKeyDown(KeyCode.Space)){
						
						Moretraffic();
				}
		}
		
		
		
		void Moretraffic(){
				
				// One-way example: the first call takes the interval from 1.0 to 0.85 seconds and
				// the gap from 40 to 35. Later calls stop at 0.45 seconds and 15 units.
				AIgeneratetime-=reducetimenow;
				
				randomgap-=5f;
				
				randomgap=Mathf.Clamp(randomgap,15f,50f);
				
				AIgeneratetime=Mathf.Clamp(AIgeneratetime,0.45f,1f);
				
				CancelInvoke("CheckPlayerspeed");
				
				InvokeRepeating("CheckPlayerspeed",1f,AIgeneratetime);
				
				
		}
		
		


		
		void CreateInitialAIplayers(){
				
				for(int a=0;a<10;a++){
						
						StartCoroutine(Delaycreate(a));
				}
				
				
				
				// This is set at once, before the delayed spawns run. With the player starting at
				// z 0, later vehicles appear 700 plus randomgap ahead of the player's current z.
				offsetvalue=Playerobj.transform.position.z+500f+200f;
				
		}
		
		IEnumerator Delaycreate (int indexvalue){
				
				yield return new WaitForSeconds(0.15f);
				
				// Indices 0 to 9 put the starting vehicles 250, 300 … 700 units ahead. All ten
				// coroutines share the pos field and wait the same 0.15 seconds.
				pos.z=Playerobj.transform.position.z+(50*(indexvalue+1))+200f;
				
				if(!Istwoway){
						pos.x=Random.Range(-Playerposx,Playerposx);
				}
				else{
						pos.x=playerposxrandomvalues[Random.Range(0,playerposxrandomvalues.Length)];
				}
				
				
				GameObject obj=Instantiate(Resources.Load ("Prefabs/Vehicle"+GetNumber()) as GameObject,pos,Quaternion.identity);
				
				Allvehilces.Add(obj);
				
				Allvehiclesrigidbodies.Add(obj.transform.GetChild(0).GetComponent<Rigidbody>());
				
				// In two-way mode, vehicles at negative x get MovingAICar.Istwoway set. A prefab
				// with a Rampobj stays one-way and moves to an x between 0 and Playerposx. Child 0
				// of each prefab holds the Rigidbody and MovingAICar.
				if(Istwoway && pos.x<0f){
						
						
						
						
						
						if(obj.transform.GetChild(0).GetComponent<MovingAICar>()){
								obj.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway=true;
						}
						
						if(obj.transform.GetChild(0).GetComponent<MovingAICar>().Rampobj !=null){
								obj.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway=false;
								
								pos.x=Random.Range(0f,Playerposx);
								
								obj.transform.position=pos;
						}
						
						
						
				}
				
				

				

				
		}
		
		
		void Makesidebysidefalse(){
				
				Createsidebyside=true;
				
				
				
		}
		
		
		
		
		
		void CreatePlayernow(){
				
				
				pos.z=Playerobj.transform.position.z+randomgap+offsetvalue;
				
				
				if(!Istwoway){
						pos.x=Random.Range(-Playerposx,Playerposx);
				}
				else{
						pos.x=playerposxrandomvalues[Random.Range(0,playerposxrandomvalues.Length)];
				}
				
				
				
				
				// New vehicles start at y 0, while a pooled one keeps its own height below.
				pos.y=0;
				
				
				
				// With more than 20 pooled, the first inactive entry is moved, activated and
				// removed from the pool, and nothing new is made. Otherwise, or if none is
				// inactive, a prefab is instantiated. Pool entries carry MovingAICar on
				// themselves.
				if(Poolvehicles.Count>20){
						
						for(int a=0;a<Poolvehicles.Count;a++){
								
								if(!Poolvehicles[a].activeSelf){
										
										if(Istwoway && pos.x<0f){
												
												
												if(Poolvehicles[a].GetComponent<MovingAICar>()){
														Poolvehicles[a].GetComponent<MovingAICar>().Istwoway=true;
												}
												
												if(Poolvehicles[a].GetComponent<MovingAICar>().Rampobj !=null){
														Poolvehicles[a].GetComponent<MovingAICar>().Istwoway=false;
		                                                pos.x=Random.Range(0f,Playerposx);
												}
												
												
												
										}
										
										
										pos.y=Poolvehicles[a].transform.position.y;
										
										Poolvehicles[a].transform.position=pos;
										
										
										
										Poolvehicles[a].SetActive(true);
										Poolvehicles.RemoveAt(a);
										
										return;
								}
						}
						
						
				}
				
						
				GameObject obj=(GameObject)Instantiate(Resources.Load ("Prefabs/Vehicle"+GetNumber()),pos,Quaternion.identity);
				
				
				Allvehilces.Add(obj);

				
				Allvehiclesrigidbodies.Add(obj.transform.GetChild(0).GetComponent<Rigidbody>());
				
				
				if(Istwoway && pos.x<0f){
						
						
						
						
						if(obj.transform.GetChild(0).GetComponent<MovingAICar>()){
								obj.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway=true;
						}
						
						if(obj.transform.GetChild(0).GetComponent<MovingAICar>().Rampobj !=null){
								obj.transform.GetChild(0).GetComponent<MovingAICar>().Istwoway=false;
								pos.x=Random.Range(0f,Playerposx);
								obj.transform.position=pos;
						}
						
						
				}
				

			
				
				
				
				
		
				
				
		}
		
		
		void Createcoins(){
				
				coinpos.z=Playerobj.transform.position.z+250f;
				
				coinpos.x=Random.Range(-Playerposx,Playerposx);

				
				if(!Stopcreatingcoins){
						
						GameObject obj=Instantiate(Resources.Load("Coinset") as GameObject,coinpos,Quaternion.identity);
						
						Coinsets.Add(obj);
						
						// Instantiation stops after the fifth set, and from then on sets are
						// recycled.
						if(Coinsets.Count>4){
								Stopcreatingcoins=true;
						}
				}
				else{
						
						
						if(Coinsets.Count>0){
								
								for(int a=0;a<Coinsets.Count;a++){
										
										
										
										// Only the first set more than 50 units behind the player
										// moves to the new spot 250 ahead, then gets
										// Resetelements. coinpos.y is never assigned, so sets sit
										// at y 0.
										if(Coinsets[a].transform.position.z<Playerobj.transform.position.z-50f){
												Coinsets[a].transform.position=coinpos;
												
												Coinsets[a].GetComponent<Coinset>().Resetelements();
												
												break;
										}
										
										
										
								}
						}
						
						
						
				}
				
				
				
				
				
		
				
		}
		
		void CreateBoosters(){
				
				
				
				// This uses the distance drawn on the previous call. The first booster lands 800
				// ahead and later ones 1000 to 1499 ahead, since int Random.Range excludes 1500.
				Boosterpos.z=Playerobj.transform.position.z+Boosteraddeddistance;
				
				Boosteraddeddistance=Random.Range(1000,1500);
				
				Boosterpos.x=Random.Range(-Playerposx,Playerposx);

				Boosterpos.y=1f;
				
				// At most five boosters are instantiated. After that the first inactive one is
				// moved and reactivated, and none appears if all are active.
				if(!Stopcreatingboosters){
						
						GameObject obj=Instantiate(Resources.Load("Booster") as GameObject,Boosterpos,Quaternion.identity);
						
						Boosters.Add(obj);
						
						if(Boosters.Count>4){
								Stopcreatingboosters=true;
						}
				}
				else{
						
						
						if(Boosters.Count>0){
								
								for(int a=0;a<Boosters.Count;a++){
										
										if(!Boosters[a].activeSelf){
												
												Boosters[a].transform.position=Boosterpos;
												Boosters[a].transform.gameObject.SetActive(true);
												
												break;
										}
										
										
										

										
										
								}
								
								
								
				}
				}
				
	}
				
				
				
				
	
						
	/// <summary>
	/// Returns a prefab number from 1 to 15 and records it. Past 15 recorded numbers any value
	/// goes. Before that, a draw that matches an earlier entry gets one more draw, which is not
	/// checked again, so repeats remain possible.
	/// </summary>
	int GetNumber ()
	{

				if (Vehicleindex.Count > totalVehiclesInResources) {

						number = Random.Range (1, totalVehiclesInResources+1);
						Vehicleindex.Add (number);

				} else if (Vehicleindex.Count > 0) {

						number = Random.Range (1, totalVehiclesInResources+1);

						for (int i = 0; i < Vehicleindex.Count; i++) {
								if (Vehicleindex [i] == number) {
										number = Random.Range (1, totalVehiclesInResources+1);
										break;
								}
						}

						Vehicleindex.Add (number);

				} else {

						number = Random.Range (1, totalVehiclesInResources+1);
						Vehicleindex.Add (number);
				}

				return number;
	}

	public void MuteallvehiclesSound(){
		
		for(int a=0;a<Allvehilces.Count;a++){
			
			// Spawned vehicles keep MovingAICar on child 0, while pooled entries carry it on the
			// object itself.
			Allvehilces[a].transform.GetChild(0).GetComponent<MovingAICar>().Muteallsounds();
		}
		
		for(int a=0;a<Poolvehicles.Count;a++){
		Poolvehicles[a].GetComponent<MovingAICar>().Muteallsounds();
		}
	}

}
