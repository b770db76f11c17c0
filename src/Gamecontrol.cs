/*
 * Drives the player vehicle. It reads steering and throttle from static flags or keys, sets the
 * rigidbody velocity each physics step, and handles collisions, pickups, nitro, magnet and mission
 * completion. Other scripts reach it through the static Obj set in Awake, and they share state
 * through static fields such as Gamestopnow, Intronow and Collectedcoins. Both update loops return
 * early until Startnow clears Intronow. A crash calls Stopgamenow, which freezes the player and,
 * one second later, every AI rigidbody. Resumegamenow undoes both and grants a three-second
 * shield.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gamecontrol : MonoBehaviour 
{ 
    public enum Controltype
	{ 
		Keys,
		Mobile
	}

	/// <summary>
	/// Every path that writes it keeps it within -1..1, and it is static so other scripts can read
	/// it.
	/// </summary>
	public static float Steerinput;

	/// <summary>
	/// Read each physics step; Awake and Resumegamenow clear them all so no held button carries
	/// over.
	/// </summary>
	public static bool Leftlean,Rightlean,Accel,Deaccel,Boosterclicked;

	/// <summary>
	/// True for seven seconds after EnableMagnet; cleared by ResetMagnet, Stopgamenow and Start.
	/// </summary>
	public static bool Magnetpower;

	public Controltype _Controltype;//for controlling player with keys or mobile

	public GameObject[] Coineffect;

	public static Gamecontrol Obj;

	/// <summary>
	/// Starts true and keeps both update loops idle until Startnow clears it.
	/// </summary>
	public static bool Intronow = true;

	public GameObject Nitroeffect,Magneteffect;

	public AudioSource Bikesound,Nitrosound,Crashsound,Playervoicesource,Landsoundsource;

	public AudioClip[] Crashsounds,Playervoiceclips,Carlandclips;

	/// <summary>
	/// Set by Stopgamenow and cleared by Resumegamenow; while true the update loops return early.
	/// </summary>
	public static bool Gamestopnow;

	public static int Collectedcoins;

	/// <summary>
	/// Forward distance since Start, in z units divided by four.
	/// </summary>
	public static float Travelleddistance;

	public GameObject Wholecarbody,Carbody;//Chasiscontrol script attached to wholecarbody gameobj

	public Rigidbody _Bikerigidbody;

	public bool IsBooster;//for nitro

	UIcontrol _UIcontrolobj;

	public GameObject Fpsviewobj,Chasisobj,Shieldobj;

	public Vector3 Fpsviewpos;

	public Camfollow _camfollowobj;
  
	/// <summary>
	/// Nitro charge; every refill clamps it to 0..100, and its fill image shows Boostercount / 100.
	/// </summary>
	public float Boostercount;

	public float Maxspeed = 50;

	public float Handlerotationlimit = 15;

	/// <summary>
	/// Speed held while nitro runs; recomputed at the start of each boost.
	/// </summary>
	float Boostermaxspeed;

	public Light Sportlightobj;

	/// <summary>
	/// Player z at Start, the origin for Travelleddistance.
	/// </summary>
	float initialpos;

	/// <summary>
	/// Guards every finish-screen request so each one is made only once.
	/// </summary>
	bool Missionfinished;

	public UnityEngine.UI.Text speedometerText; // New speedometer text

	public Animator Carjumpanim;

	[HideInInspector]
	public bool Reachedboundarieds;

	/// <summary>
	/// An AI hit subtracts 100 and other non-Base hits subtract 10 unless shielded; at zero or
	/// below after an AI hit the game stops.
	/// </summary>
	public float Health = 100;

	Vector3 pos = new Vector3(),Wheelrot = new Vector3();

	float Lastxpos;

	/// <summary>
	/// Lets the slow-down voice play once per acceleration: Accel sets it false, and the first
	/// brake to 10 or below sets it true.
	/// </summary>
	bool Onlyonce = true;

	public GameObject handle;

	RaycastHit hit;

	public float speed = 50;//for car forward speed value...

	Vector3 Forcedir,Handlerot;

	public float handleXRot = -23.45f;

	bool Dontcrashnow;//make the vehilce unkillable/shield..active...

	int Rotatinvalue = 2;

	/// <summary>
	/// Set by touching a Ramp, cleared by the next Base collision while airborne.
	/// </summary>
	bool IsInAir;//car jumps up...ramp...

	/// <summary>
	/// Last random score from a Scoretrigger, reused by the voice check.
	/// </summary>
	int value;

	/// <summary>
	/// Only incremented inside the voice branch it guards, so once it reaches 1 the check count %
	/// 10 == 0 no longer passes and that voice plays at most once per instance.
	/// </summary>
	int count;

	float initialSpeed = 10;//on starting forward speed value...

	/// <summary>
	/// Publishes the instance before any Start runs, since Coinpool reads Gamecontrol.Obj in its
	/// Start.
	/// </summary>
	void Awake()
	{
		Obj = this;

		Boosterclicked = Deaccel = Accel = Rightlean = Leftlean = false;
	}

	// Use this for initialization
	void Start () 
	{ 

		// Speed starts at initialSpeed (10); FixedUpdate never lets it fall below 5.
		speed = initialSpeed;

		// Overwrites any inspector value, so the Horizontal-axis branch is used only if
		// _Controltype is changed later.
		_Controltype = Controltype.Mobile;

		Magneteffect.SetActive (false);

		// While a popup is showing, Intronow stays true and nothing moves until Startnow is
		// called.
		if(PopupManager._instance.isShowingPopup==false)
		{
			// Invoke with zero delay is deferred, so Startnow runs after the rigidbody is fetched
			// below.
			Invoke ("Startnow",0);
		}
			
		if (UIcontrol.Obj) {
			_UIcontrolobj = UIcontrol.Obj;
		}

		if (Camfollow.Obj) {
			_camfollowobj = Camfollow.Obj;
		}

		// Default boost speed before the first boost, e.g. Maxspeed 50 gives 70.
		Boostermaxspeed = Maxspeed + 20;

		if (Menupage.Nightmode) {
			Sportlightobj.gameObject.SetActive (true);
		}

		_Bikerigidbody = GetComponent <Rigidbody>();

		initialpos = transform.position.z;

		Magnetpower = false;
	} 

	public void Startnow()
	{
		Bikesound.Play ();
		Intronow = false;
		PlayplayerRandomvoicenow (0,2);
		// Replaces any constraints with rotation-only freezing, so collisions cannot tip the body;
		// visible tilt comes from rotating Chasisobj instead.
		_Bikerigidbody.constraints = RigidbodyConstraints.FreezeRotation;
	}  

	void LateUpdate()
	{
		// These key checks come before the early return, so Left Control fills nitro even during
		// the intro or after a stop.
		if (Input.GetKeyDown (KeyCode.LeftControl)) {
			Boostercount = 100;
			Boostercount = Mathf.Clamp (Boostercount, 0, 100);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;
		}

		if(Input.GetKeyDown(KeyCode.Q))
		{
			Carjumpanim.SetTrigger ("Leftdrift");
		}
		if(Input.GetKeyDown(KeyCode.E))
		{
			Carjumpanim.SetTrigger ("Rightdrift");
		}
		if(Input.GetKeyDown(KeyCode.F))
		{
			EnableMagnet ();
		}

		// HUD text and the distance mission check below pause while stopped or in the intro.
		if (Gamestopnow || Intronow) {
		
			return;
		}
			
			_UIcontrolobj.Ingamedistancetravelled.text = (Mathf.CeilToInt (Travelleddistance)).ToString ();

			// Shows the actual rigidbody speed rounded up, while speedometerText shows the
			// commanded speed field.
			_UIcontrolobj.Bikespeedtext.text = (Mathf.CeilToInt (_Bikerigidbody.velocity.magnitude)).ToString ();


		if (speedometerText != null)
		{
			speedometerText.text = Mathf.CeilToInt(speed).ToString();
		}

		// The distance mission is finished here; reaching it also grants a permanent shield.
		if (Menupage.Missionmode && Travelleddistance >= _UIcontrolobj.Distancetarget && _UIcontrolobj.Missiontype == (int)UIcontrol.Missiondata.Missiontype.Distance) {

			// Checked every frame, so the shield is reapplied each frame after the target is
			// reached, while Missionfinished limits the finish screen to one request.
			Dontcrashnow = true;
			Shieldobj.SetActive (true);

			if (!Missionfinished) {
				_UIcontrolobj.Invoke ("ShowmissionFinished", 0);
				Missionfinished = true;
			}

		}

	}

	void FixedUpdate()
	{
		
		if (Gamestopnow || Intronow) {
		
			return;
		}

		// Keys mode reads the axis directly each step; Mobile mode builds Steerinput up gradually.
		if (_Controltype == Controltype.Keys) {

			Steerinput = Input.GetAxis ("Horizontal");
		}
			
		if (_Controltype == Controltype.Mobile) {

			//Checking lean left or lean right either mobile tilt mode or touch mode...

			if (!UIcontrol.IsTilt) {

				// Touch mode moves Steerinput 0.05 per physics step toward -1 or 1 while a lean
				// flag is held, and back toward 0 when released; e.g. holding left from 0 for 20
				// steps reaches -1, and releasing returns to 0 in 20 steps.
				if (Leftlean) {
					Steerinput -= 0.05f;
					Steerinput = Mathf.Clamp (Steerinput, -1, 1);
				} else if (Rightlean) {
					Steerinput += 0.05f;
					Steerinput = Mathf.Clamp (Steerinput, -1, 1);
				} else if (Steerinput > 0) {
					Steerinput -= 0.05f;
					if (Steerinput < 0) {
						Steerinput = 0;
					}
				} else {
					// Also covers a Steerinput of exactly zero: it steps to 0.05 and is set back
					// to 0.
					Steerinput += 0.05f;
					if (Steerinput > 0) {
						Steerinput = 0;
					}
				}
			
			}

			if (UIcontrol.IsTilt) {

				// The sideways acceleration is scaled by 6, so a reading of about 0.17 already
				// gives full steer.
				Steerinput = Input.acceleration.x * 6f;
				Steerinput = Mathf.Clamp (Steerinput,-1,1);
			}
		}

		// Accelerating adds 10 per second; without it, speed decays at 8 per second but only while
		// above initialSpeed.
		if (Accel) {
			speed += 10 * Time.deltaTime;
			Onlyonce = false;
			if (_camfollowobj.Camviewvalue != 4) {
				_camfollowobj.offsetzvalue = 2;
			}

		} else {
		
			if (speed > initialSpeed) {
				speed -= 8 * Time.deltaTime;
			}

			_camfollowobj.offsetzvalue = 0;
		}

		// Braking removes 10 per second and can push speed below initialSpeed to the clamp floor
		// of 5; reaching 10 or less after accelerating plays voice clip 2 once.
		if (Deaccel) {
			speed -= 10 * Time.deltaTime;

			if (speed <= 10 && Onlyonce == false) {
				Onlyonce = true;
				PlayplayerSolovoicenow (2);
			}
		}
			
		// Only x changes here, by 0.15 per unit of steer each step, and pos is written back only
		// when speed is above 5.
		pos = transform.position;

		if (_camfollowobj.Camviewvalue == 2) {

			pos.x += Steerinput * 0.15f;

			Rotatinvalue = 5;

		} else {
			pos.x += Steerinput * 0.15f;
			Rotatinvalue = 2;
		}

		// Chassis tilt is skipped in view 4 and while airborne. Above speed 5 the chassis leans up
		// to 10 degrees on z with steer, or levels out at a boundary; at 5 or below it eases
		// upright at rate 25.
		if (_camfollowobj.Camviewvalue != 4 && !IsInAir) {//camfollow 4th cam view is firstcamview...

			if (speed > 5) {

				if (Reachedboundarieds) {

					Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation, 
						Quaternion.Euler (0, 0,0), 3.5f * Time.deltaTime);

				} else {

					Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation, 
						Quaternion.Euler (0, 0, Steerinput * 10), 3.5f * Time.deltaTime);

					// enabling the handle for tilting..
					if (handle != null) {
						handle.transform.rotation = Quaternion.Lerp (handle.transform.rotation,
							Quaternion.Euler (handleXRot, -Steerinput * 0, handle.transform.eulerAngles.z), 5f * Time.deltaTime);
					}
				}

			} else {//if speed value is less than 5 then the chasis should make upright only...

				Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation,
					Quaternion.Euler (0, (Steerinput * 0), 0), 25f * Time.deltaTime);
			}
		}

		// While boost is held with nitro left the speed is not clamped so nitro can exceed Maxspeed.
		if (Boosterclicked == false || Boostercount <= 0)//if user clicks the boost button then no need to restrict the speed value...
		{
			// Otherwise speed stays within 5..Maxspeed; e.g. with Maxspeed 50, a boost speed of 70
			// drops straight to 50 on the first step after boosting ends.
			speed = Mathf.Clamp (speed, 5, Maxspeed);
		}

		// Velocity is replaced each step: z comes from speed, y keeps the rigidbody's vertical
		// velocity so gravity still acts, and x is zero because sideways motion is done by moving
		// the transform.
		Forcedir = Vector3.forward * speed;

		Forcedir.y = _Bikerigidbody.velocity.y;

		if (!IsInAir) {
			_Bikerigidbody.velocity = Forcedir;// car forward velocity before jumping...
		}

		if (IsInAir) {//car mid air jumps...high forward velocity...

			// Each airborne step first clamps speed and then lifts it to at least 60, so a jump
			// always travels at least 60 forward.
			if (speed < 60) {
				speed = 60;
				Forcedir.z = speed;
			}

			_Bikerigidbody.velocity = Forcedir;// car forward velocity before jumping...
		}

		// Lane limits are x in -5..5 and y in 0..10; sitting on either x edge sets
		// Reachedboundarieds, which levels the chassis instead of leaning it.
		pos.x = Mathf.Clamp (pos.x, -5, 5);

		pos.y = Mathf.Clamp (pos.y, 0, 10);

		//just checking player already reached the map boundaries or not for doing left or right rotation...

		if (pos.x <= -5) {

			Reachedboundarieds = true;

		} 
		else if (pos.x >= 5) {

			Reachedboundarieds = true;
		}
		else {

			Reachedboundarieds = false;
		}

		// At speed 5, the clamp floor, the transform is not moved, so steering has no effect.
		if (speed > 5) {

			transform.position = pos;
		}

		// E.g. a player 400 units ahead of the start z shows a distance of 100.
		Travelleddistance = (pos.z - initialpos) / 4;//now checking the distance travelled for mission tracking...

		//boosterr code from here...

		if (Boosterclicked && Boostercount > 0) {
			Boostercount -= Time.deltaTime * 10;
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;

			// Start-of-boost work runs once per boost through IsBooster; e.g. with Maxspeed 50,
			// speed 40 gives a boost speed of 60, while speed 55 gives 75, clamped to 70.
			if (IsBooster == false) {
				
				IsBooster = true;

				_camfollowobj.Boostereffect.SetActive (true);

				Nitroeffect.SetActive (true);

                PlayplayerRandomvoicenow (3,5);

                Boostermaxspeed = speed + 20;

                Boostermaxspeed = Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed + 20);

                if (!Nitrosound.isPlaying) 
                {
                    Nitrosound.Play ();
                }
			}


            // Speed is reset to Boostermaxspeed at the end of every boost step, so accel or brake
            // changes last only within that step.
            speed = Boostermaxspeed;

			if(_camfollowobj.Camviewvalue!=4)
			{
				_camfollowobj.offsetzvalue = 5;
			}

		} 
		else if(IsBooster)
		{
			// Runs once when the flag is released or the charge runs out, turning off the effects
			// and the nitro sound.
			_camfollowobj.Boostereffect.SetActive (false);

			Nitroeffect.SetActive (false);

			IsBooster = false;
            if (Nitrosound.isPlaying)
            {
                Nitrosound.Stop();
            }
		}

        //for detecting vehile is standing on ground or not...((disabling for now))

		if(Physics.Raycast(transform.position,transform.up * -1,out hit,2))
		{
		}
		else
		{
			if (!IsInAir) {
			} 
		}

	}

	/// <summary>
	/// Each entry is deactivated before its check, so the loop always stops at the first entry: it
	/// re-enables Coineffect[0] and replays its particles. An empty array does nothing.
	/// </summary>
	void Checkcoineffect()
	{
		for (int i = 0; i < Coineffect.Length; i++) 
		{
			Coineffect [i].SetActive (false);
			if (!Coineffect [i].activeSelf) {

				Coineffect [i].SetActive (true);

				Coineffect [i].GetComponent<ParticleSystem> ().Play ();
				break;
			}
		}
	}

	/// <summary>
	/// Any collision below speed 15 returns here, including Base landings and Ramp launches.
	/// </summary>
	void OnCollisionEnter(Collision col)// someother crashed with player... 
	{
		Debug.Log ("Col tag :: " + col.transform.tag + " Col Name :: " + (col.transform.parent ? col.transform.parent.name : col.transform.name));

		if (speed < 15) {//if the speed value is <15 then donot store change health condition...
			return;
		}

		if(col.transform.CompareTag ("AI"))
		{
			// With full health, one unshielded AI hit takes all 100 and ends the run. Single
			// player then shows the resume page after 2 s; multiplayer resumes by itself after 2
			// s.
			Crashsound.clip = Crashsounds[Random.Range(0,Crashsounds.Length)];

			Crashsound.Play ();

			if(Dontcrashnow==false)
			{
				Health -= 100;
			}

			Camfollow.Obj.Cameranim.SetTrigger ("Shakenow");
			
			if (col.transform.GetComponent<MovingAICar> ()) {
			}
				
			if (Health <= 0) {
			
				// A hit while already stopped returns here, which also skips the crash voice
				// below.
				if (Gamestopnow)
					return;

				Stopgamenow ();

                Invoke("Showcrashedpage", 0.3f);

				if (!Menupage.IsMultiplayer) {
					
					_UIcontrolobj.Invoke ("Showresumepage", 2f);

				} else {
					Invoke ("Resumegamenow", 2);
				}
			}

            PlayplayerRandomvoicenow(8, 11);

		}
		else if(col.transform != null && !col.transform.CompareTag ("Base") && !IsBooster)
		{
			// Any other non-Base hit costs 10 health unless shielded or boosting, and only shakes
			// the camera slightly.
			if(Dontcrashnow==false)
			{
				Health -= 10;
			}
			Camfollow.Obj.Cameranim.SetTrigger ("Shakeslight");
		}

		if(col.transform.CompareTag ("Base") && IsInAir)
		{
			IsInAir = false;
			Camfollow.Obj.Cameranim.SetTrigger ("Shakenow");
			PlayCarlandsound ();
		}

		// A Ramp is consumed on contact and starts a jump; Downforce is rescheduled one second
		// later, so back-to-back ramps restart the timer rather than stacking.
		if(col.transform.CompareTag ("Ramp"))
		{
			col.gameObject.SetActive (false);
			IsInAir = true;
			Carjumpanim.SetTrigger ("Jump");
			CancelInvoke ("Downforce");
			Invoke ("Downforce",1);
		}

	}

	/// <summary>
	/// Runs 0.3 s after a crash; Resumegamenow reverses both changes.
	/// </summary>
	void Showcrashedpage()
	{
		_UIcontrolobj.Ingamecontrols.SetActive (false);
		_UIcontrolobj.Glasseffectimage.SetActive (true);
	}
	void Shakecamnow()
	{
		Camfollow.Obj.Cameranim.SetTrigger ("Shakenow");

		PlayCarlandsound ();
	}

	/// <summary>
	/// The player freezes at once; the AI rigidbodies freeze one second later through
	/// Makeallplayersstatic.
	/// </summary>
	public void Stopgamenow()
	{
		_Bikerigidbody.isKinematic = true;

		Gamestopnow = true;

		Magnetpower = false;

		Bikesound.Stop ();
		Nitrosound.Stop ();
		Nitroeffect.SetActive (false);

		Magneteffect.SetActive (false);

		if (Menupage.IsMultiplayer) {
			Debug.Log ("Exists in this....multiplayer" + _UIcontrolobj._AIplayerref.name);
		}

		Invoke ("Makeallplayersstatic",1);
	}

	/// <summary>
	/// Runs one second after a ramp. It applies a downward impulse of mass times 10, i.e. a 10
	/// unit/s velocity change, awards 8 to 10 points and 10 nitro, and counts a stunt toward the
	/// Stunts mission.
	/// </summary>
	void Downforce()
	{
		Debug.Log ("Exist in downforce....");

		_Bikerigidbody.AddForce (_Bikerigidbody.mass * 10 * Vector3.up * -1,ForceMode.Impulse);

		UIcontrol.Obj.ShowScoretext(Random.Range(8,11));

		Boostercount += 10;

		Boostercount = Mathf.Clamp (Boostercount, 0, 100);
		_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;

		if (_UIcontrolobj.Missiontype == (int)UIcontrol.Missiondata.Missiontype.Stunts && Menupage.Missionmode) {

			_UIcontrolobj.Performedstunts++;

			if (_UIcontrolobj.Performedstunts >= _UIcontrolobj.Stuntstarget) {

				Dontcrashnow = true;
				Shieldobj.SetActive (true);

				if (!Missionfinished) {
					_UIcontrolobj.Invoke ("ShowmissionFinished", 0);
					Missionfinished = true;
				}

			}

		}
	}

	/// <summary>
	/// Sets every rigidbody in AIvehilcecontrol's list kinematic; Resumegamenow sets them back.
	/// </summary>
	void Makeallplayersstatic()
	{
		for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies [i].isKinematic = true;
		}
	}

	/// <summary>
	/// Tags are tested with separate ifs, so a Booster trigger passes both Booster checks, the
	/// second only deactivating it again.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.CompareTag("Scoretrigger"))
		{
			col.gameObject.SetActive (false);

			// The integer Random.Range excludes its upper bound, so scores are 3 to 9, and only 7
			// to 9 can trigger the voice below.
			value = Random.Range (3,10);
			UIcontrol.Obj.ShowScoretext(value);

			Boostercount += 10;

			Boostercount = Mathf.Clamp (Boostercount, 0, 100);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;

			// Every Scoretrigger counts as an overtake; the mission counter below also needs a
			// name containing "Heavy" and the Overtake mission.
			_UIcontrolobj.Overtakenvehiclecount++;

			// Only vehicles whose name contains "Heavy" count toward the overtake mission.
			if (Menupage.Missionmode && col.transform.name.Contains("Heavy") && _UIcontrolobj.Missiontype == (int)UIcontrol.Missiondata.Missiontype.Overtake) {

				_UIcontrolobj.OvertakeHeavyvehilcecount++;//heavy vehicle overtaked count....

				UIcontrol.Obj.overTakeUpdateTxt.text = _UIcontrolobj.OvertakeHeavyvehilcecount.ToString ();

				if (_UIcontrolobj.OvertakeHeavyvehilcecount >= _UIcontrolobj.Overtakevehicletarget) {

					Dontcrashnow = true;
					Shieldobj.SetActive (true);

					if (!Missionfinished) {
						_UIcontrolobj.Invoke ("ShowmissionFinished", 0);
						Missionfinished = true;
					}

				}

			}

			if (value > 6 && count % 10 == 0) {
				PlayplayerSolovoicenow (5);
				count++;
			}
		}

		if(col.transform.CompareTag("Coin"))
		{
			// The coin is shrunk to zero rather than deactivated, then counted.
			col.transform.localScale = Vector3.zero;

            Checkcoineffect ();

			CheckCoincollectfunc ();
		}

		if(col.transform.CompareTag("Booster"))
		{
			Boostercount += 30;

			Boostercount = Mathf.Clamp (Boostercount, 0, 100);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;

			col.gameObject.SetActive (false);

            PlayplayerSolovoicenow (6);

		}

		if(col.transform.CompareTag("Checkpoint"))
		{
			Dontcrashnow = true;
			Shieldobj.SetActive (true);

			if (!Missionfinished) {
				_UIcontrolobj.Invoke ("ShowmissionFinished", 0);
				Missionfinished = true;
			}
        }


		// Plays the coin effect without counting a coin.
		if(col.transform.CompareTag("Dummycoin"))
		{
			col.transform.gameObject.SetActive (false);

			Checkcoineffect ();
		}

		// Each multiplayer checkpoint raises Playerpostion, and while it is below 2
		// Challengefailed is cleared; the finish screen is requested once, two seconds later.
		if(col.transform.CompareTag("Multiplayercheckpoint"))
		{
			_UIcontrolobj.Playerpostion++;
            if (_UIcontrolobj.Playerpostion < 2)
            {
                _UIcontrolobj.Challengefailed = false;
            }
            if (!Missionfinished) {
				_UIcontrolobj.Invoke ("ShowmultiplayerLevelfinished", 2);
				Missionfinished = true;
			}
		}
		
		if (col.transform.CompareTag("Booster"))
		{
			col.gameObject.SetActive (false);
		}
		
		if (col.transform.CompareTag("Magnet"))
		{
			// Activate magnet power
			col.gameObject.SetActive (false);
			EnableMagnet ();
		}

	}

	/// <summary>
	/// Always increments the static total. The mission counter moves only in mission mode with a
	/// positive Coinstarget and completes only for a Coins mission. Every 20th coin plays voice
	/// clip 6.
	/// </summary>
	public void CheckCoincollectfunc()
	{
		Collectedcoins++;
		UIcontrol.Obj.Showcollectedcoins ();

		if (_UIcontrolobj.Coinstarget>0 && Menupage.Missionmode) {
			_UIcontrolobj.Collectedcoincount++;
			if (_UIcontrolobj.Collectedcoincount >= _UIcontrolobj.Coinstarget && _UIcontrolobj.Missiontype == (int)UIcontrol.Missiondata.Missiontype.Coins) {
				Dontcrashnow = true;
				Shieldobj.SetActive (true);


				if (!Missionfinished) {
					_UIcontrolobj.Invoke ("ShowmissionFinished", 0);
					Missionfinished = true;
				}

			}
		}

		if (Collectedcoins % 20 == 0) {
			PlayplayerSolovoicenow (6);
		}
	}

	/// <summary>
	/// Cancelling the pending ResetMagnet first means a second pickup restarts the seven seconds
	/// instead of ending early.
	/// </summary>
	public void EnableMagnet()
	{
		Magnetpower = true;
		CancelInvoke ("ResetMagnet");
		Invoke ("ResetMagnet", 7);
		Magneteffect.SetActive (true);
	}
	public void ResetMagnet()
	{
		Magnetpower = false;
		Magneteffect.SetActive (false);
	}

	/// <summary>
	/// Undoes Stopgamenow and the crash page, refills health, clears all inputs and steering,
	/// levels the chassis, and shields for three seconds.
	/// </summary>
	public void Resumegamenow()
	{
		for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies [i].isKinematic = false;
		}

		_UIcontrolobj.Ingamecontrols.SetActive (true);
		_UIcontrolobj.Glasseffectimage.SetActive (false);

		_Bikerigidbody.isKinematic = false;

		Gamestopnow = false;

		Bikesound.Play ();

		Health = 100;

		Shieldobj.SetActive (true);

		Dontcrashnow = true;

		Invoke ("Disableshieldnow", 3);

		Boosterclicked = Deaccel = Accel = Rightlean = Leftlean = false;

		Chasisobj.transform.rotation = Quaternion.Euler(0,0,0);

		Steerinput = 0;

		if (Menupage.IsMultiplayer) {
			_UIcontrolobj._AIplayerref._Bikerigidbody.isKinematic = false;
		}
	}

	/// <summary>
	/// Clears Dontcrashnow whatever set it, including a mission-completion shield.
	/// </summary>
	void Disableshieldnow()
	{
		Shieldobj.SetActive (false);

		Dontcrashnow = false;
	}

	/// <summary>
	/// The integer Random.Range excludes maxindex, e.g. (8, 11) picks clip 8, 9 or 10.
	/// </summary>
	void PlayplayerRandomvoicenow(int minindex,int maxindex)
	{
		Playervoicesource.clip = Playervoiceclips [Random.Range (minindex, maxindex)];
		Playervoicesource.Play ();
	}

	/// <summary>
	/// Index must be within Playervoiceclips; the callers here pass 2, 5 and 6.
	/// </summary>
	void PlayplayerSolovoicenow(int Index)
	{
		Playervoicesource.clip = Playervoiceclips [Index];
		Playervoicesource.Play ();
	}

	/// <summary>
	/// Ignores the request while a landing clip is still playing, so repeated landings do not cut
	/// each other off.
	/// </summary>
	void PlayCarlandsound()
	{
		Debug.Log("car land sound playing");
		if (!Landsoundsource.isPlaying)
		{
			Landsoundsource.clip = Carlandclips[Random.Range(0, Carlandclips.Length)];
			Landsoundsource.Play();
		}

	}
}
