/*
 * Drives the in-game HUD and the flow of a run as a singleton that other scripts reach through
 * Obj. Start sets up night lighting, the mission or multiplayer checkpoint, music, the control
 * scheme and ads. One second later it starts the five-second countdown, unless a popup is showing.
 * Missions count down through a repeating invoke. A timeout, a finish or Home leads to the resume
 * or results page, which adds the run's coins to the cash total through Upgradepage. Button
 * handlers set static input flags on Gamecontrol, and ChangeWorldCurve writes the _QOffset shader
 * vector that Loopcontrol polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIcontrol : MonoBehaviour
{
    /// <summary>
    /// ShowScoretext picks one of these at random for any score above 6.
    /// </summary>
    public string[] Exclamatorytexts = new string[] { "EXCELLENT!", "AWESOME!", "AWESTRUCK!", "SUPERB!", "GIGATIC!" };

    public static UIcontrol Obj;
    /// <summary>
    /// Being static, this value outlives scene reloads, so the control scheme picked in one run is
    /// restored by Start in the next.
    /// </summary>
    public static bool IsTilt = true;
    /// <summary>
    /// This is the PlayerPrefs key for the help overlay; it holds the string "true" or "false",
    /// never a bool.
    /// </summary>
    public static string showHelp = "showHelp";
    public Image Boosterfillimg;
    public Text[] Scoretexts;
    public Text Introtext, Travelleddistance, Bikespeedtext, Collectedcoins, Ingamecollectedcoins, Ingamedistancetravelled, Missiontimershowtext, Overtakecounttext, Nextbuttontext, Totalcoins;
    public GameObject Pauseset, Resumpageset, Levelcompleteset, Loadingset, Ingamecontrols, Missionobj, Checkpointobj, Missiontimerobj, Glasseffectimage, Camerahelpobj, Tiltcontrolbutton, Arrowcontrolbutton, Multiplayerset, Playericon, AIplayericon;
    public Image Resumeimage;
    public GameObject Tiltcontrols, Arrowkeycontrols;
    /// <summary>
    /// Seconds left on the resume page before the run ends as failed; FixedUpdate counts it down,
    /// and Showresumepage and the expiry branch reset it to 5.
    /// </summary>
    private float resettimervalue = 5f;
    public Text overTakeUpdateTxt;


    /// <summary>
    /// Serializable so missions can be set up in the Inspector. For each entry, only Missiontime,
    /// Missionrewardvalue and the one target field matching Currentmissintype are read.
    /// </summary>
    [System.Serializable]
    public class Missiondata
    {
        public float Missiontime;
        public int Cointargetvalue, Distancevalue, Overtakevalue, Checkpointdistance, Noofstunts, Missionrewardvalue;
        public Missiontype Currentmissintype;

        /// <summary>
        /// Cast to int for Missiontype, so Coins is 0 and Stunts is 4.
        /// </summary>
        public enum Missiontype
        {
            Coins,
            Distance,
            Overtake,
            Checkpoint,
            Stunts
        }
    }

    public Missiondata[] Allmissions;
    /// <summary>
    /// -1 means no mission has started; StartMission sets it, and Showresultspage uses it to choose
    /// which overtake count to show.
    /// </summary>
    public int Missiontype = -1;
    public float Missiontimervalue;

    public int Coinstarget;
    public int Collectedcoincount;
    public float Distancetarget;
    public int Overtakevehicletarget, Overtakenvehiclecount, OvertakeHeavyvehilcecount;
    public int Stuntstarget, Performedstunts;

    /// <summary>
    /// Static index into Allmissions; this class reads it but never changes it.
    /// </summary>
    public static int Missionnumber;
    public Text Missiontimertext, MissionText, Experttext;
    public GameObject Experttextobj;
    float initialtimervalue;
    /// <summary>
    /// Challengefailed starts true, so a run counts as lost unless ShowmissionFinished clears it.
    /// </summary>
    public bool Missioncompletednow, Challengefailed = true;
    public Gamecontrol _playerref;
    public AIcontrol _AIplayerref;
    public Color Nightcolor, Nightfogcolor, Directionlightcolor;
    public Material Nightskybox;
    public Light Directionlightref;
    public AudioSource Playbgaudiosource;
    public AudioClip[] Allclips;
    public bool Timerstopped;
    /// <summary>
    /// Static count of runs started this session; it grows by one in every Start and is passed to
    /// AdManager.
    /// </summary>
    public static int Nooftimesintogame;
    public int Playerpostion, Multiplayerrewardvalue;
    public Text Multiplayertext;
    public GameObject Multiplayertextobj, Unlockallchallengesbtn, Unlockallbikebtn;
    public Text debugText;
    public GameObject missionToggleButton;
    

    //Help notification 
    float Min, Sec;
    public GameObject helpObj;

    //Countdown varibles
    public GameObject Countdownset;
    public Image Countdownimg;
    public Sprite Count3, Count2, Count1, Countgo;

    int countdownvalue = 3;


    Vector3 playerpos, AIplayerpos;
    /// <summary>
    /// Multiplayer race length. The checkpoint sits four times this many world units ahead, and the
    /// progress icons scale against it.
    /// </summary>
    public int Multiplayertargetdistance;
    /// <summary>
    /// Static, so the upsell button on the non-mission results page alternates from one run to the
    /// next.
    /// </summary>
    public static bool Showcars;
    public AudioSource carHornSrc;
    public AudioClip carHornClip;




	private void Awake ()
	{
		// Set in Awake so that other scripts' Start and Update, such as Loopcontrol.Update, can
		// already use UIcontrol.Obj.
		Obj = this;
	}

	// Use this for initialization
	void Start ()
	{
        
        // On first launch the help overlay defaults to shown.
        if (!PlayerPrefs.HasKey(showHelp))
        {
            PlayerPrefs.SetString(showHelp, "true");
        }

		// If either singleton is absent, the reference assigned in the Inspector is kept.
		if (Gamecontrol.Obj) {
			
			_playerref = Gamecontrol.Obj;
		}

		if(AIcontrol.Obj)
		{
			_AIplayerref = AIcontrol.Obj;
		}

		if (Menupage.Nightmode)
		{
			RenderSettings.ambientLight = Nightcolor;
			RenderSettings.skybox = Nightskybox;
			RenderSettings.fogColor = Nightfogcolor;
			Directionlightref.color = Directionlightcolor;
		}

		if (Menupage.Missionmode)
		{
			// Delayed one second, the same delay as CheckForPopup, so the mission timer and the
			// countdown start together.
			Invoke("StartMission", 1);
		}

		// Background loop at low volume; Showresultspage swaps it for Allclips[1], played once.
		Playbgaudiosource.clip = Allclips [0];
		Playbgaudiosource.loop = true;
		Playbgaudiosource.Play ();
		Playbgaudiosource.volume = 0.25f;
		Loadingset.SetActive (false);
        Multiplayerset.SetActive(false);
        
		Ingamecontrols.SetActive (false);
        // Shows the control set matching IsTilt. In tilt mode the tilt controls appear together
        // with Arrowcontrolbutton; otherwise the arrow keys appear with Tiltcontrolbutton.
        if (IsTilt)
        {
            Tiltcontrols.SetActive(true);
            Arrowcontrolbutton.SetActive(true);
        }
        else
        {
            Arrowkeycontrols.SetActive(true);
            Tiltcontrolbutton.SetActive(true);
        }
        
       
        
        // The camera hint shows until something stores the "Camhelp" key, and never in
        // multiplayer.
        if (!PlayerPrefs.HasKey("Camhelp") && !Menupage.IsMultiplayer)
        {
            Camerahelpobj.SetActive(true);
        }

        Nooftimesintogame++;
        if (Menupage.IsMultiplayer)
        {
            Multiplayerset.SetActive(true);
            // Random.Range with ints excludes the upper bound, so the distance is 800 to 2399 and
            // the reward is 200 to 500. For example, 1000 puts the checkpoint 4000 units ahead of
            // the player.
            Multiplayertargetdistance = Random.Range(800, 2400);
            Multiplayerrewardvalue = Random.Range(2, 6) * 100;
            Checkpointobj = Instantiate(Resources.Load("MultiplayerCheckpoint") as GameObject);
            Checkpointobj.SetActive(true);
            Vector3 pos = Checkpointobj.transform.position;
            pos.z = _playerref.transform.position.z + (Multiplayertargetdistance * 4);
            Checkpointobj.transform.position = pos;
            Debug.Log("Multiplayeridistance :: " + Multiplayertargetdistance);

            Missionobj.SetActive(true);
            MissionText.text = "REACH CHECK POINT!";
        }
        Multiplayertextobj.SetActive(false);
        Unlockallbikebtn.SetActive(false);
        Unlockallchallengesbtn.SetActive(false);

        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, Nooftimesintogame);
        }

        // The countdown and Gamecontrol.Startnow hang on this check; if a popup is showing, they
        // wait for an outside call to the public StartCountDown.
        Invoke("CheckForPopup", 1);
        // allMaterials[0] is the material ChangeWorldCurve reads from and Loopcontrol.Update
        // polls. Setting a zero target with no lerp flattens the curve at once when the run
        // begins.
        sampleMat = allMaterials[0];
        targetVector = new Vector4(0, 0, 0, 0);
        ChangeWorldCurve(false);
	}

    private void CheckForPopup () {
        if(!PopupManager._instance.isShowingPopup) {
            Debug.LogError("is popup showing : " + PopupManager._instance.isShowingPopup);
            StartCountDown();
        }
    }

	/// <summary>
	/// Startnow is invoked at 5 s, the moment Countdown switches the controls on.
	/// </summary>
	public void StartCountDown()
	{
		StartCoroutine(Countdown());
		Gamecontrol.Obj.Invoke("Startnow", 5);
	}

	/// <summary>
	/// Timeline: "3" at 1 s, "2" at 2 s, "1" at 3 s, "Go" at 4 s, then controls and, if enabled,
	/// help at 5 s. Resumegamenow reuses this for restarts.
	/// </summary>
	IEnumerator Countdown()
	{
		yield return new WaitForSeconds(1f);
		Countdownset.SetActive(true);
		Countdownimg.sprite = Count3;
		yield return new WaitForSeconds(1f);

		Countdownimg.sprite = Count2;
		yield return new WaitForSeconds(1f);

		Countdownimg.sprite = Count1;
		yield return new WaitForSeconds(1f);

		Countdownimg.sprite = Countgo;
		yield return new WaitForSeconds(1f);
		Ingamecontrols.SetActive(true);

        if( PlayerPrefs.GetString(showHelp) == "true" ) {
            helpObj.SetActive(true);
        }
	}

	/// <summary>
	/// The type checks are separate ifs, but one mission has one type, so only one branch runs.
	/// Missiontime is always read, whatever the type.
	/// </summary>
	public void StartMission()
	{
		Missiontimervalue = Allmissions [Missionnumber].Missiontime;

		//Collect coins
		if (Allmissions [Missionnumber].Currentmissintype == Missiondata.Missiontype.Coins)
		{
			Coinstarget = Allmissions [Missionnumber].Cointargetvalue;
            MissionText.text = "COLLECT " + Coinstarget + " CASH";
			Missiontype = (int)Missiondata.Missiontype.Coins;
		}

		//Travel particular distance
		if (Allmissions [Missionnumber].Currentmissintype == Missiondata.Missiontype.Distance)
		{
			Distancetarget = Allmissions [Missionnumber].Distancevalue;
			MissionText.text = "TRAVEL "+Distancetarget + " DISTANCE";
			Missiontype = (int)Missiondata.Missiontype.Distance;
		}
		
		//Overtake AI vechiles
		if (Allmissions [Missionnumber].Currentmissintype == Missiondata.Missiontype.Overtake)
		{
			Overtakevehicletarget = Allmissions [Missionnumber].Overtakevalue;
			MissionText.text = "OVERTAKE "+Overtakevehicletarget +" HEAVY VEHICLES";
			Missiontype = (int)Missiondata.Missiontype.Overtake;
		}

		//Checkpoint
		if (Allmissions [Missionnumber].Currentmissintype == Missiondata.Missiontype.Checkpoint)
		{
			MissionText.text = "REACH CHECK POINT " ;
			Checkpointobj = Instantiate(Resources.Load ("Checkpoint") as  GameObject);
			Checkpointobj.SetActive (true);
			Vector3 pos = Checkpointobj.transform.position;
			// Checkpointdistance is scaled by 4 from the player's current z; for example, 500
			// places the checkpoint 2000 units ahead.
			pos.z = Allmissions [Missionnumber].Checkpointdistance*(4)+_playerref.transform.position.z;
			Checkpointobj.transform.position = pos;
			Missiontype = (int)Missiondata.Missiontype.Checkpoint;
		}

		//Stunts
		if (Allmissions [Missionnumber].Currentmissintype == Missiondata.Missiontype.Stunts)
		{
			Stuntstarget = Allmissions [Missionnumber].Noofstunts;
			MissionText.text = "PERFORM "+Stuntstarget + " STUNTS ";
			Missiontype = (int)Missiondata.Missiontype.Stunts;
		}
		
		initialtimervalue = Missiontimervalue;
		Missionobj.SetActive (true);
		Missiontimerobj.SetActive (true);
		// The first tick comes 6 s later, one second after Startnow when both start from Start's
		// one-second invokes.
		InvokeRepeating ("Showmissiontimer", 6f, 1f);
        missionToggleButton.SetActive(true);
	}

	/// <summary>
	/// Decrements before it shows the time; for example, 125 becomes 124, giving Min 2, Sec 4 and
	/// the text "2:04".
	/// </summary>
	void Showmissiontimer()
	{
		Missiontimervalue--;
		if (Missiontimervalue > 0)
		{
			Min = Mathf.FloorToInt (Missiontimervalue / 60);  
			Sec = Mathf.FloorToInt (Missiontimervalue - Min * 60);
			Missiontimershowtext.text =	string.Format("{0:0}:{1:00}", Min, Sec);
		}

		//Timer finished
		if (Missiontimervalue <= 0)
		{
			// On timeout the game stops and the resume page opens. Timerstopped lets Resumegamenow
			// grant a fresh 60 seconds.
			CancelInvoke("Showmissiontimer");
			_playerref.Stopgamenow ();
			Showresumepage ();
			Timerstopped = true;
		}
	}

    public void HideHelp() {
        helpObj.SetActive(false);
        // Saving "false" keeps the overlay hidden in later runs.
        PlayerPrefs.SetString(showHelp, "false");
    }

    /// <summary>
    /// Gives the same state Start gives when IsTilt is true: tilt controls with Arrowcontrolbutton
    /// showing.
    /// </summary>
    public void Showarrowcontrol() {
        Arrowcontrolbutton.SetActive(true);
        Tiltcontrolbutton.SetActive(false);

        Tiltcontrols.SetActive(true);
        Arrowkeycontrols.SetActive(false);

        IsTilt = true;
    }

    /// <summary>
    /// The mirror of Showarrowcontrol: arrow key controls with Tiltcontrolbutton, and IsTilt
    /// cleared.
    /// </summary>
    public void ShowTitlcontrol() {
        Arrowcontrolbutton.SetActive(false);
        Tiltcontrolbutton.SetActive(true);

        Tiltcontrols.SetActive(false);
        Arrowkeycontrols.SetActive(true);

        IsTilt = false;
    }

	public void ShowmissionFinished()
	{
		if (!Missioncompletednow)
		{
			Missioncompletednow = true;
		}
		CancelInvoke ("Showmissiontimer");
		MissionText.text = "MISSION COMPLETED!";
		Missionobj.SetActive (true);
		Missiontimerobj.SetActive (false);
		// Both wait three seconds so the completion message stays on screen while play continues.
		_playerref.Invoke ("Stopgamenow", 3f);
		Invoke ("Showresultspage", 3f);
		Challengefailed = false;
		// The reward and unlock apply only on the furthest mission reached. With 3 unlocked,
		// finishing mission 2 gives 3 >= 3, so the count goes to 4 and the reward is added;
		// replaying mission 0 gives 1 >= 3, so nothing is added.
		if (Missionnumber + 1 >= PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked))
		{
			PlayerPrefs.SetInt (Upgradepage.Totalchallengesunlocked, PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked) + 1);
			// The reward goes into the run's coins, which Showresultspage later adds to the cash
			// total.
			Gamecontrol.Collectedcoins += Allmissions [Missionnumber].Missionrewardvalue;
		}
	}

	/// <summary>
	/// The win or loss text and the reward depend on the value Challengefailed holds when this is
	/// called.
	/// </summary>
	public void ShowmultiplayerLevelfinished()
	{
		if (!Missioncompletednow)
		{
			Missioncompletednow = true;
		}
		MissionText.text = "CHALLENGE COMPLETED!";
		Missionobj.SetActive (true);
		Missiontimerobj.SetActive (false);
		_playerref.Invoke ("Stopgamenow", 0.5f);
		Invoke ("Showresultspage", 0.5f);
        Multiplayertext.gameObject.SetActive(true);
		Multiplayertextobj.SetActive (true);
		Multiplayertext.text = "YOU LOSE!";
		if (!Challengefailed)
		{
			Gamecontrol.Collectedcoins += Multiplayerrewardvalue;
			Multiplayertext.text = "YOU WON!";
		}
		
		// Shows cash before Showresultspage adds this run's coins half a second later and
		// refreshes the text.
		Totalcoins.text = Upgradepage.CheckCash ().ToString ();
	}

	//Show resume page
	public void Showresumepage()
	{
		Glasseffectimage.SetActive (false);
		Ingamecontrols.SetActive (true);
		Resumpageset.SetActive (true);
        // Restarts the five-second window that FixedUpdate counts down while
        // Gamecontrol.Gamestopnow is set.
        resettimervalue = 5f;

        if (AdManager.instance) {
            AdManager.instance.RunActions(AdManager.PageType.PreLF, 1);
        }
	}

    /// <summary>
    /// Maps distance to a 400-unit-wide local track bar; with a target of 1000 and 250 travelled,
    /// the icon sits at x = 100.
    /// </summary>
    void LateUpdate () {
                
        if(Menupage.IsMultiplayer) {
            playerpos = Playericon.transform.localPosition;
            playerpos.x = Gamecontrol.Travelleddistance * (400f/(Multiplayertargetdistance));
            Playericon.transform.localPosition = playerpos;
            
            AIplayerpos = AIplayericon.transform.localPosition;
            AIplayerpos.x = AIcontrol.Travelleddistance * (400f/(Multiplayertargetdistance));
            AIplayericon.transform.localPosition = AIplayerpos;
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime gives the fixed step, so the fill drains from 1 to 0 over
    /// five scaled seconds. On expiry the run is marked failed and results open.
    /// </summary>
    void FixedUpdate () {
        if (Gamecontrol.Gamestopnow)
        {
            if (Resumpageset.activeSelf)
            {
                resettimervalue -= Time.deltaTime;
                Resumeimage.fillAmount = resettimervalue / 5f;
                if (resettimervalue <= 0)
                {
                    Resumpageset.SetActive(false);
                    Challengefailed = true;
                    Showresultspage();
                    resettimervalue = 5f;
                }
            }
        }
    }

    


    public void Showcollectedcoins()
    {
        Ingamecollectedcoins.text = Gamecontrol.Collectedcoins.ToString();
    }


	//Pause
	public void Showpauseset()
	{
		Pauseset.SetActive (true);
		// A time scale of 0 also freezes Invoke delays, WaitForSeconds and FixedUpdate until
		// Hidepauseset restores 1.
		Time.timeScale = 0;
	}

    public void Showmoregamesfunc()
    {
        AdManager.instance.ShowMoreGames();
    }


    public void Hidepauseset()
    {
        Pauseset.SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Ends the run through the results page rather than loading the menu; Nextbuttonclicked does
    /// the scene load.
    /// </summary>
    public void Homeclicked()
    {
        _playerref.Stopgamenow();
        Hidepauseset();
        Resumpageset.SetActive(false);
        Showresultspage();
    }

    //Watch video and resume again
    public void watchvideobuttonclicked()
    {
        if (AdManager.instance)
        {
            // Play resumes only when the callback reports true; otherwise the resume page and its
            // timer stay.
            AdManager.instance.ShowRewardVideoWithCallback((bool result) => {
                if (result)
                {
                    Resumegamenow();
                }
            });
        }

    }

    //Reward video callback
    public void watchvideoRewardclicked()
    {
        if (AdManager.instance)
        {
            AdManager.instance.ShowRewardVideoWithCallback((bool result) => {
                if (result)
                {
                    // Adds a fixed 1000 and refreshes the shown total on success.
                    Upgradepage.Addcash(1000);
                    Totalcoins.text = Upgradepage.CheckCash().ToString();
                }
            });
        }
    }

    //Resume game now
    public void Resumegamenow() {
        Resumpageset.SetActive(false);

        // Same five-second alignment as StartCountDown, with Gamecontrol's Resumegamenow in place
        // of Startnow.
        Gamecontrol.Obj.Invoke("Resumegamenow", 5f);
        StartCoroutine(Countdown());

        Introtext.text = " ";
        Introtext.gameObject.SetActive(true);

        // Only a run that ran out of time gets a fresh 60-second timer, starting 6 s later like
        // the first one.
        if (Timerstopped)
        {
            Timerstopped = false;
            Missiontimervalue = 60;
            InvokeRepeating("Showmissiontimer", 6f, 1f);
        }
    }

    //Show results page 
    public void Showresultspage()
    {

		// Mission runs show win or loss and the matching upsell. Other runs alternate the two
		// upsell buttons through the static Showcars.
		if (Menupage.Missionmode) {
			if (Challengefailed) {
				
				Multiplayertextobj.SetActive (true);
				Multiplayertext.gameObject.SetActive(true);
				Multiplayertext.text = "YOU LOSE!";
				Unlockallchallengesbtn.SetActive(true);

				if (AdManager.instance)
				{
					AdManager.instance.RunActions(AdManager.PageType.LF, Nooftimesintogame, Mathf.CeilToInt(Gamecontrol.Travelleddistance) );
				}
			} 
			else {
				Multiplayertextobj.SetActive (true);
				Multiplayertext.gameObject.SetActive(true);
				Multiplayertext.text = "YOU WON!";
				Unlockallbikebtn.SetActive(true);
				//Level completed
				if (AdManager.instance)
				{
					AdManager.instance.RunActions(AdManager.PageType.LC, Nooftimesintogame,  Mathf.CeilToInt(Gamecontrol.Travelleddistance));
				}
			}
		} else {
            if (!Showcars)
            {
                Unlockallchallengesbtn.SetActive(true);
                Showcars = true;
            }
            else
            {
                Unlockallbikebtn.SetActive(true);
                Showcars = false;
            }
            if (AdManager.instance)
            {
                AdManager.instance.RunActions(AdManager.PageType.LC, Nooftimesintogame, Mathf.CeilToInt(Gamecontrol.Travelleddistance));
            }
		}
		Ingamecontrols.SetActive (false);
		Levelcompleteset.SetActive (true);
        Collectedcoins.text = Gamecontrol.Collectedcoins.ToString();
		Travelleddistance.text = Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString();
        // Overtake missions count only heavy vehicles; other runs show the general overtake count.
        if(Missiontype == (int)Missiondata.Missiontype.Overtake)
        {
            Overtakecounttext.text = OvertakeHeavyvehilcecount.ToString();
        }
        else
        {
            Overtakecounttext.text = Overtakenvehiclecount.ToString();
        }
        // The run's coins, including any mission or multiplayer reward, are added to the saved
        // cash here.
        Upgradepage.Addcash(Gamecontrol.Collectedcoins);
        Totalcoins.text = Upgradepage.CheckCash().ToString();
        Playbgaudiosource.clip = Allclips[1];
        Playbgaudiosource.loop = false;
        Playbgaudiosource.Play();
        Playbgaudiosource.volume = 0.5f;
        _playerref.Bikesound.Stop();

        if(AIvehilcecontrol.Obj)
        AIvehilcecontrol.Obj.MuteallvehiclesSound();
    }

    /// <summary>
    /// The Gamecontrol statics survive scene loads, so they are reset here before the menu loads;
    /// Hidepauseset also puts the time scale back to 1.
    /// </summary>
    public void Nextbuttonclicked()
    {
		Gamecontrol.Gamestopnow = false;
        Gamecontrol.Collectedcoins = 0;
        Gamecontrol.Travelleddistance = 0f;
        Hidepauseset();
        Resumpageset.SetActive(false);
        Levelcompleteset.SetActive(false);
        Loadingset.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

	public void BoosterClicked()
	{
		Gamecontrol.Boosterclicked = true;
	}

    /// <summary>
    /// The input handlers only set static flags on Gamecontrol. Idlenow clears the lean flags, and
    /// Disablebooster clears the accel, deaccel and booster flags.
    /// </summary>
    public void Leftmove()
    {
	    Gamecontrol.Leftlean = true;
	    Gamecontrol.Steerinput = 0;
    }

    public void Rightmove()
    {
	    Gamecontrol.Rightlean = true;
	    Gamecontrol.Steerinput = 0;
    }

    public void Accelnow()
    {
        Gamecontrol.Accel = true;
        Debug.Log("Accel");
    }

    public void Deaccel()
    {
        Gamecontrol.Deaccel = true;
        Debug.Log("deaccel");
    }

    public void Idlenow()
    {
        Debug.Log("Idle");
	    Gamecontrol.Leftlean = false;
	    Gamecontrol.Rightlean = false;
    }

    public void Disablebooster()
    {
        Debug.Log("disable booster");
        Gamecontrol.Accel = false;
        Gamecontrol.Deaccel = false;
		Gamecontrol.Boosterclicked = false;
    }

   
    /// <summary>
    /// Fills the first inactive score text. If all are active, no score text is shown, but a score
    /// over 6 still shows an exclamation.
    /// </summary>
    public void ShowScoretext(int score)
    {
        for ( int i = 0; i < Scoretexts.Length; i++)
        {
            if ( !Scoretexts[i].gameObject.activeSelf  )
            {
                Scoretexts[i].gameObject.SetActive(true);
                Scoretexts[i].text = "+"+ score;
                break;
            }
        }

        if ( score > 6 ) {
            Experttext.text = Exclamatorytexts[Random.Range(0, Exclamatorytexts.Length)];
            Experttextobj.SetActive(true);  
        }
    }

    public void BlowHorn()
    {
        carHornSrc.clip = carHornClip;
        carHornSrc.Play();
        Debug.Log("car horn play");
    }

	/// <summary>
	/// Starts false, so the first toggle shows Missionobj and turns the button 180 degrees about z.
	/// </summary>
	public bool toggleIndex;
    public void MissionObjToggle() {
		toggleIndex = !toggleIndex;
		Debug.Log ("toggle index; : " + toggleIndex);
		if (toggleIndex) {
			missionToggleButton.transform.rotation = Quaternion.Euler (missionToggleButton.transform.rotation.x, missionToggleButton.transform.rotation.y, 180);
			Missionobj.SetActive (true);
		} else {
			missionToggleButton.transform.rotation = Quaternion.Euler (missionToggleButton.transform.rotation.x, missionToggleButton.transform.rotation.y, 0);
			Missionobj.SetActive (false);
		}
    }

    /// <summary>
    /// Resets only the button's rotation; toggleIndex and Missionobj stay as they are.
    /// </summary>
    public void AutoToggleRotate() {
		missionToggleButton.transform.rotation = Quaternion.Euler (missionToggleButton.transform.rotation.x, missionToggleButton.transform.rotation.y, 0);
    }

	/// <summary>
	/// Materials whose _QOffset vector bends the world; sampleMat is set to the first one in Start.
	/// </summary>
	public List<Material> allMaterials;
    public Material sampleMat;
	public Vector4 targetVector = new Vector4(0, 0, 0, 0);
	Vector4 curveVal = new Vector4 ();

	private MeshRenderer[] allRenderers;
	[SerializeField]
	private Material[] otherMaterials;
	[SerializeField]
	private GameObject allSets;

	/// <summary>
	/// With needLerp, each call moves only a small share of the gap toward targetVector, about 0.4%
	/// at 60 fps for allMaterials. Repeated calls from Loopcontrol.Update close the gap step by
	/// step. otherMaterials lerp from allMaterials[0]'s value with a larger factor, so they move
	/// faster; without needLerp, every material jumps to the target.
	/// </summary>
	public void ChangeWorldCurve(bool needLerp)
	{
		Vector4 initVal = allMaterials[0].GetVector("_QOffset");

		if(needLerp) {
			foreach ( Material mat in allMaterials ) {
				mat.SetVector("_QOffset", Vector4.Lerp(initVal, targetVector, Time.deltaTime  * 0.25f));
			}

			foreach ( Material mat in otherMaterials ) {
				mat.SetVector("_QOffset", Vector4.Lerp(initVal, targetVector, Time.deltaTime  * 0.8f));
			}
    	} else {
    		foreach ( Material mat in allMaterials ) {
				Debug.Log("change curve ?? no");
				mat.SetVector("_QOffset", targetVector );
			}

						foreach ( Material mat in otherMaterials ) {
				mat.SetVector("_QOffset", targetVector);
			}
    	}
	}

	/// <summary>
	/// Clearing Loopcontrol's flag stops its Update from easing the curve further.
	/// </summary>
	private void changecuvebool()
    {
            
        Loopcontrol.Obj.changeCurve = false;
    }

}
