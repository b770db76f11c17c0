/*
 * Drives one computer-controlled rider along +z while it steers sideways within x of -5 to 5.
 * Start picks a random speed cap and schedules Startnow, which ends the five-second intro, locks
 * height and rotation, and starts periodic boosts. LateUpdate turns the lean and throttle flags
 * into Steerinput and speed. FixedUpdate sets those flags from raycasts, then writes position,
 * velocity, tilt and booster state. Collisions and triggers feed back through Deaccel, Health,
 * IsInAir and the shared UIcontrol position counter.
 */
using UnityEngine;

/// <summary>
/// Rival rider controller. Intronow is static, so every instance reads and writes one shared
/// value.
/// </summary>
public class AIcontrol : MonoBehaviour {
		public Animator Playeranim;
		public float Steerinput=0;
		public bool Leftlean;
		public bool Rightlean;
		public bool Accel;
		public bool Deaccel;
		public bool Boosterclicked;
		public float Health=100f;
		public float speed=50f;
		public float Maxspeed=50f;
		public enum Controltype{
				Keys,
				Mobile
		}
		public Controltype _Controltype;
		public GameObject[] Coineffect;
		/// <summary>
		/// Awake assigns this, so with several riders the static refers to whichever one ran Awake
		/// last.
		/// </summary>
		public static AIcontrol Obj;
		public GameObject Nitroeffect;
		public AudioSource Bikesound;
		public AudioSource Nitrosound;
		public AudioSource Crashsound;
		public AudioSource Playervoicesource;
		public AudioClip[] Crashsounds;
		public AudioClip[] Playervoiceclips;
		public static bool Intronow;
		public static int Collectedcoins;
		/// <summary>
		/// Once past the intro, each rider's FixedUpdate writes this one static.
		/// </summary>
		public static float Travelleddistance;
		public Rigidbody _Bikerigidbody;
		public bool IsBooster;
		UIcontrol _UIcontrolobj;
		public GameObject Fpsviewobj;
		public GameObject Playerobj;
		public GameObject Playerhands;
		public GameObject Chasisobj;
		public GameObject Shieldobj;
		public GameObject Carbody;
		public Transform Rearwheel;
		public Transform Bikebodyobj;
		public Transform Handleobject;
		public float Handlerotationlimit=15f;
		public Vector3 Fpsviewpos;
		public float Boostercount;
		float Boostermaxspeed;
		public Light Sportlightobj;
		public GameObject RaycastForward;
		public GameObject RaycastLeft;
		public GameObject RaycastRight;
		float Initialpos;
		Vector3 pos;
		Vector3 Wheelrot;
		float Lastxpos;
		bool Onlyonce;
		public bool CheckLeftandRight;
		public bool TakeLeftlean;
		public bool TakeRightlean;
		public bool Reachedboundaries;
		bool Checkedges;
		Vector3 carbodyeuler;
		float Rotatinvalue=5f;	
		RaycastHit hit;
		Vector3 Forcedir;
		Vector3 Handlerot;
		bool Dontcrashnow;
		public bool IsInAir;
		int value;
		int count;
		
	void Awake(){Obj=this;}
	// Use this for initialization
	void Start () {
				speed=60f;
				// Random.Range with ints excludes the upper bound, so the cap is one of 50, 60 …
				// 140.
				Maxspeed=Random.Range(5,15)*10;
				Nitroeffect.SetActive (false);
				
				Intronow=true;
				
				// Both update methods return early until Startnow clears Intronow five seconds
				// later.
				Invoke("Startnow",5f);
				
				// Resetbooster subtracts 20 from this to restore the cap, so outside a running
				// boost it must stay at Maxspeed + 20.
				Boostermaxspeed=Maxspeed+20f;
		
				if(Sportlightobj){
						Sportlightobj.gameObject.SetActive(false);
				}
				if(Menupage.Nightmode && Sportlightobj){
						Sportlightobj.gameObject.SetActive(true);
				}
				
				_Bikerigidbody=GetComponent<Rigidbody>();
				
				_UIcontrolobj=UIcontrol.Obj;
				
				Accel=true;
				
				Initialpos=transform.position.z;
				
				if(Sportlightobj){
						Sportlightobj.intensity=0.1f;
				}
	}
	
	void  Startnow (){
				
				Bikesound.Play ();
				
				
				Intronow=false;
				
				// From here physics can neither raise nor turn the rider, so visible tilt is
				// applied to Carbody and Chasisobj instead.
				_Bikerigidbody.constraints=RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;

				
				// The first boost comes after 30 seconds and then every 45, and each one ends
				// through Resetbooster.
				InvokeRepeating("Enablebooster",30f,45f);
				
				PlayplayerRandomvoicenow(0,2);
				
				
	
	
		
	}

	
	
	
	void LateUpdate(){
		
				
				if(Gamecontrol.Gamestopnow || Intronow){
						return;
				}
				
				
				if(Leftlean){
						// The step is per frame and scaled by speed, not by time. At speed 60 one
						// frame moves Steerinput by 0.6, so it reaches the ±1 clamp on the second
						// frame.
						Steerinput-=(speed/100f);
						Steerinput=Mathf.Clamp(Steerinput,-1f,1f);
				}
				
				if(Rightlean){
						Steerinput+=(speed/100f);
						Steerinput=Mathf.Clamp(Steerinput,-1f,1f);
				}
				
				
				
				
				if(Accel){
						speed+=(10f*Time.deltaTime);
						Onlyonce=false;
				}
				else{
						// Without throttle, speed only drifts down toward 60 here, never below it.
						if(speed>60f){
								speed-=(10f*Time.deltaTime);
						}
				}
				
				if(Deaccel){
						
						
						speed-=(10f*Time.deltaTime);
						
						// Onlyonce makes the slow-down clip (index 2) play once per deceleration;
						// the next frame with Accel set re-arms it.
						if(speed<=10f && !Onlyonce){
								   Onlyonce=true;
							       PlayplayerSolovoicenow(2);

						}
				}
				
				
				
				
	
		

	}



	void FixedUpdate(){
		
				
				if(Gamecontrol.Gamestopnow || Intronow){
						return;
				}
				
				pos=transform.position;
				
				
				// An AI-tagged object within 30 units ahead turns avoidance on. A hit on anything
				// else leaves CheckLeftandRight as it was.
				if(Physics.Raycast(RaycastForward.transform.position,RaycastForward.transform.forward,out hit,30f)){
						if(hit.transform.CompareTag("AI")){
								CheckLeftandRight=true;
						}
				}
				else{
						// With the road ahead clear, both lean flags drop and steering eases back
						// toward zero.
						CheckLeftandRight=false;
						Rightlean=Leftlean=false;
						Checkedges=false;
						Steerinput=Mathf.Lerp(Steerinput,0f,10f*Time.deltaTime);
				}
				
				
				
				if(CheckLeftandRight){
						
						
						// These side probes reach 5 units. Layer 13 on the right forces a left
						// lean, and on the left a right lean; if both hit, the later left probe
						// wins. Checkedges then skips the long probes.
						if(Physics.Raycast(transform.position,transform.right,out hit,5f)){
								if(hit.transform.gameObject.layer==13){
										TakeLeftlean=true;
										TakeRightlean=false;
										Rightlean=false;
										Leftlean=true;
										Checkedges=true;
								}
						}
						
						if(Physics.Raycast(transform.position,transform.right*-1f,out hit,5f)){
								if(hit.transform.gameObject.layer==13){
										TakeLeftlean=false;
										TakeRightlean=true;
										Leftlean=false;
										Rightlean=true;
										Checkedges=true;
								}
								
						}
						
						
						// The second probe overwrites the first, so RaycastLeft alone decides: a
						// hit there leans right, and a clear path leans left. Lean flags are only
						// cleared when the forward ray finds nothing.
						if(!Checkedges){
								if(Physics.Raycast(RaycastRight.transform.position,RaycastRight.transform.forward,out hit,30f)){
										TakeLeftlean=true;
										TakeRightlean=false;
								}
								else{
										TakeLeftlean=false;
										TakeRightlean=true;
								}
								
								if(Physics.Raycast(RaycastLeft.transform.position,RaycastLeft.transform.forward,out hit,30f)){
										TakeRightlean=true;
										TakeLeftlean=false;
								}
								else{
										TakeRightlean=false;
										TakeLeftlean=true;
								}
								
								if(TakeLeftlean){
										Leftlean=true;
								}
								if(TakeRightlean){
										Rightlean=true;
								}
						}
						
						
						
						
				}
				
				
				

			
				// At full steer x moves 0.2 units per physics step, and the clamp keeps it within
				// ±5.
				pos.x+=(0.2f*Steerinput);
		
				pos.x=Mathf.Clamp(pos.x,-5,5);
		
					if(Carbody){
								
										
									 carbodyeuler=Carbody.transform.eulerAngles;
									 carbodyeuler.z=Steerinput*-Rotatinvalue;
		
									Carbody.transform.rotation=Quaternion.Lerp(Carbody.transform.rotation,Quaternion.Euler(carbodyeuler),10f*Time.deltaTime);
		
						}
		
				// At either edge the chassis yaw eases back to straight. Otherwise it turns
				// Steerinput×10 degrees, up to ±10.
				if(pos.x<=-5f){
					      
						  Reachedboundaries=true;
				}
				else if(pos.x>=5f){
					     
						 Reachedboundaries=true;
				}
				else{
						  Reachedboundaries=false;
				}
				
				if(!Reachedboundaries){
											 
					       Chasisobj.transform.rotation=Quaternion.Lerp(Chasisobj.transform.rotation,Quaternion.Euler(0,Steerinput*10,0),10f*Time.deltaTime);

					  						  
				}
				else{
					       Chasisobj.transform.rotation=Quaternion.Lerp(Chasisobj.transform.rotation,Quaternion.Euler(0,Steerinput*0,0),10*Time.deltaTime);

				}
				
				// During a boost the cap is lifted so that speed can sit at Boostermaxspeed.
				if(!Boosterclicked){
						speed=Mathf.Clamp(speed,5f,Maxspeed);
				}
				
				Forcedir=Vector3.forward*speed;
				// Keeping the current vertical velocity lets gravity and Downforce act on y while
				// z is driven directly.
				Forcedir.y=_Bikerigidbody.velocity.y;
		
				
				// In the air the existing velocity is left alone until a touch on Base clears
				// IsInAir.
				if(!IsInAir){
						_Bikerigidbody.velocity=Forcedir;
				}
				
				transform.position=pos;

		
				
				// The distance is divided by 4, so 400 units forward from the start reads as 100.
				Travelleddistance=(pos.z-Initialpos)/4f;

		if(Boosterclicked && Boostercount>0f){
				
				
				// Boostercount drains 10 per second, so a full 100 lasts ten seconds, and the fill
				// shows it as 0 to 1.
				Boostercount-=(Time.deltaTime*10f);
				
				
			    _UIcontrolobj.Boosterfillimg.fillAmount=(Boostercount/100f);
				
				if(!IsBooster){
						
				        IsBooster=true;
					
				
						Nitroeffect.SetActive(true);
						
						PlayplayerRandomvoicenow(3,5);

						// On the first boosted step the target is speed plus 20, held between
						// Maxspeed and Maxspeed + 20. With Maxspeed 80 and speed 70 this gives 90.
						Boostermaxspeed=(speed+20f);
						
						Boostermaxspeed=Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed+20f);
				}
						
				speed=Boostermaxspeed;
	
				
		}
		else{
			
					if(IsBooster){
			
			
							Nitroeffect.SetActive(false);

						
							IsBooster=false;
			     	}

		}
		
				
						
				
				
	}

	
	
	

	
	void Checkcoineffect(){
				
				
		
				// Turns on the first inactive coin effect; if every one is active, nothing
				// happens.
				for(int a=0;a<Coineffect.Length;a++){
						if(!Coineffect[a].activeSelf){
								Coineffect[a].SetActive(true);
								break;
						}
				}
			
	}
	
	void OnCollisionEnter(Collision col){
				
				if(col.transform.CompareTag("AI")){
						
						// Hitting another AI rider slows this one for two seconds. The check stops
						// repeated hits from queuing another Accelarateagain.
						if(!Deaccel){
								Deaccel=true;
								Invoke("Accelarateagain",2f);
						}
						
						
						PlayplayerRandomvoicenow(8,11);

						
				}
				else if(col.transform != null && !col.transform.CompareTag("Base") && !IsBooster && !Dontcrashnow){
						
						Health-=10f;
						
				}
				

				if(col.transform.CompareTag("Base") && IsInAir){
						IsInAir=false;
				}


		
	}
	
	
	void Accelarateagain(){
			
				Accel=true;
				Deaccel=false;
			
	}
	
	void Downforce(){
		
				Debug.Log ("Exist in downforce....");
				// Impulse mode divides by mass, so this is a downward velocity change of 50
				// whatever the mass.
				_Bikerigidbody.AddForce(_Bikerigidbody.mass*50f*Vector3.up*-1f,ForceMode.Impulse);

	}


	
	
	
	void OnTriggerEnter(Collider col){
		
				
				
			// Every rider that crosses raises the shared count. When it reaches 1, the challenge
			// is marked failed and the finish screen opens two seconds later.
			if(col.transform.CompareTag("Multiplayercheckpoint") && UIcontrol.Obj){
				
					UIcontrol.Obj.Playerpostion++;
				
					if(UIcontrol.Obj.Playerpostion==1){
							UIcontrol.Obj.Challengefailed=true; 
							UIcontrol.Obj.Invoke("ShowmultiplayerLevelfinished",2f);
					}
				
						
			}
	}
	
	
	
	public void Enablebooster(){
			
			
		
				// While Boostermaxspeed still holds Maxspeed + 20, this lifts both speed and cap
				// by 20 for four seconds. CancelInvoke keeps only one reset pending.
				speed=Boostermaxspeed;
				Maxspeed=Boostermaxspeed;
		
				Boosterclicked=true;

				Nitroeffect.SetActive(true);
				CancelInvoke("Resetbooster");
				Invoke("Resetbooster",4f);
			
				

			
	}
	
	public void Resetbooster(){
			
			
				
				// Speed drops to 40, and LateUpdate climbs back toward the restored cap while
				// Accel is set.
				speed=40;
				Maxspeed=Boostermaxspeed-20f;
				
				Boosterclicked=false;

				Nitroeffect.SetActive(false);
				
			
	}
	
	void Disableshieldnow(){
			
				
				Shieldobj.SetActive(false);
				
				// Once this is cleared, non-Base collisions cost health again.
				Dontcrashnow=false;
			
	}

	
	

	
			void PlayplayerRandomvoicenow(int minindex, int maxindex){
				// Int Random.Range excludes maxindex, so callers pass one past the last clip; for
				// example, (3,5) plays clip 3 or 4.
				Playervoicesource.clip=Playervoiceclips[Random.Range(minindex,maxindex)];
				Playervoicesource.Play();
			}

			
			void PlayplayerSolovoicenow(int Index){
				Playervoicesource.clip=Playervoiceclips[Index];
				Playervoicesource.Play();
			}

}
