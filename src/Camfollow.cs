/*
 * Moves the camera rig behind the player and switches between four views. During the intro it
 * eases toward Lookobj, then after four seconds toward a fixed 12-degree pitch. Afterwards it sits
 * Height above and Distance behind the player and eases the child camera's local z to
 * offsetzvalue. A forward ray also asks Loopcontrol for more track when it meets an Attachtrack
 * marker.
 */
using UnityEngine;

public class Camfollow : MonoBehaviour {
		
		
		public GameObject Player;
		public Animator Cameranim;
		public static Camfollow Obj;
		public Camera _Camobj;
		Gamecontrol Gamecontrolref;
		
		
		public GameObject Boostereffect;
		
		public Transform Lookobj;
		public Transform[] Intropoints;
		
		
		Vector3 pos;
		float dist;
		
		public int Currentwaypoint;
		
		Vector3 dir;
		Vector3 Newdir;
		
		bool Lookcarnowvar;
		
		public float Height=2f;
		public float Distance=5f;

		Vector3 Campos;
		
		public float offsetzvalue;
		float xrot;
		int Fieldofview;
		public int Camviewvalue=1;
		
		Vector3 rot;	
		
		RaycastHit hit;


		void Awake(){
				
				Obj=this;
				
		}

		// Use this for initialization
		void Start () {
				
				
				if(Gamecontrol.Obj){
				
						Player=Gamecontrol.Obj.gameObject;
						Gamecontrolref=Gamecontrol.Obj;
				}
				
				// Start applies view 3 while the counter reads 1, so the first Checkcamveiew call
				// moves to view 2.
				Camviewvalue=1;
				
				Camview3();
		
				Boostereffect.SetActive(false);
				
				Lookcarnowvar=false;
				
				Invoke("Lookcarnow",4f);
				
				

		
		
		}
		
		void Lookcarnow(){
				Lookcarnowvar=true;
		}
		
		void LateUpdate () {

				if(Gamecontrol.Intronow){
						dir=Lookobj.transform.position-transform.position;

						Newdir=Quaternion.LookRotation(dir).eulerAngles;
			     
				        if(!Lookcarnowvar){
								transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(Newdir),3f*Time.deltaTime);
						}
						else{
								transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(new Vector3(12f,0f,0f)),3f*Time.deltaTime);
						}
								
						
						return;
				}
				
				
				pos=Player.transform.position;
				pos.y+=Height;
				pos.z-=Distance;

				
				
				// Views 1 and 3 follow the player's x, and view 2 stays centred at x 0. View 4 is
				// left where its parent and iTween place it.
				if(Camviewvalue!=1 && Camviewvalue!=3){
						pos.x=0f;
				}
				else{
						pos.x=Player.transform.position.x;
				}
				
				if(Camviewvalue!=4){
						transform.position=pos;
				}
				
				
				if(Physics.Raycast(transform.position,Vector3.forward,out hit,50f)){
						
						
						if(hit.transform.tag=="Attachtrack"){
								
								Loopcontrol.Obj.Addtracknow();
								
								// Hiding the marker makes each one add track only once.
								hit.transform.gameObject.SetActive(false);

						}
						
				}
				
				
				
				
				Campos=_Camobj.transform.localPosition;
				Campos.z=offsetzvalue;
				
				// View 4 snaps the camera to offset 0; other views ease toward the offset at rate
				// 2 per second.
				if(Camviewvalue==4){
						
						
						offsetzvalue=0f;
						
						_Camobj.transform.localPosition=Campos;
				}
				else{
						
						
						
						_Camobj.transform.localPosition=Vector3.Lerp(_Camobj.transform.localPosition,Campos,2f*Time.deltaTime);
				}
				
						
		}
		
		
				
		void Camview1(){
				
				
					Height=3.0f;
					Distance=9f;
					
					Debug.Log ("Cam view 1");
					
					Fieldofview=40;
					
					_Camobj.fieldOfView=Fieldofview;
					
					transform.parent=null;
		
					
		}
		
		
		void Camview2(){
				
				
					Debug.Log ("Cam view 2");
		
					xrot=22f;
		
					Height=5.5f;
					Distance=12f;
					
					Fieldofview=40;
					
					_Camobj.fieldOfView=Fieldofview;
					
					transform.eulerAngles=Vector3.zero;
		
					rot=transform.eulerAngles;
		
					rot.x=xrot;
		
					transform.eulerAngles=rot;
		
					transform.parent=null;
		
					
		}
		
		
		
		
		void Camview3(){
				
				
					Debug.Log ("Cam view 3");
					
					// The previous Height is kept. The rig is parented to Fpsviewobj, which needs
					// Gamecontrolref to have been found in Start.
					Distance=0f;
		
					xrot=12f;
		
					Fieldofview=40;
					
					_Camobj.fieldOfView=Fieldofview;
		
					rot.x=xrot;
		
					transform.eulerAngles=rot;
		
					transform.parent=Gamecontrolref.Fpsviewobj.transform;

				
		}
		
			void Camview4(){
				
				
					Debug.Log ("Cam view 4");
				
					xrot=14f;
		
					Fieldofview=40;
					
					_Camobj.fieldOfView=Fieldofview;
		
					rot.x=xrot;
		
					transform.eulerAngles=rot;
		
					transform.parent=Gamecontrolref.Fpsviewobj.transform;
				
			
					// Tweens the rig over half a second to a fixed local offset and a 22-degree
					// pitch.
					iTween.MoveTo(gameObject,iTween.Hash("x",-0.05,"y",0.24,"z",-0.4,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear));
					
					iTween.RotateTo(gameObject,iTween.Hash("x",22,"y",0,"z",0,"time",0.5f,"islocal",true,"easetype" ,iTween.EaseType.linear));
					
					if(UIcontrol.Obj.Camerahelpobj.activeSelf){
							
							
							
							
							UIcontrol.Obj.Camerahelpobj.SetActive(false);
							
							
							// Records that the camera hint was dismissed.
							if(!PlayerPrefs.HasKey("Camhelp")){
									PlayerPrefs.SetString("Camhelp","true");
							}
							
					}
					
					
					
					
				
		}

		public void Checkcamveiew(){
				
				
				// Cycles through views 1, 2, 3 and 4, then back to 1.
				if(Camviewvalue<4){
						Camviewvalue++;
				}
				else{
						Camviewvalue=1;
				}
				
				
				if(Camviewvalue==1){
						Camview1();
				}
				else if(Camviewvalue==2){
						Camview2();
				}
				else if(Camviewvalue==3){
						Camview3();
				}
				else{
						Camview4();
				}
		}

		

}
