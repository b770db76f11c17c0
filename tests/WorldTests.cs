/*
 * xUnit tests that drive the game through Play's static helpers: Start launches it with arguments
 * such as a seed, and Do runs named methods and waits, returning status text the tests search for
 * panel names and values. Each test then checks the singletons (Camfollow, Loopcontrol, UIcontrol,
 * Gamecontrol) and Unity's Time, RenderSettings and PlayerPrefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class WorldTests
{
	[Fact]
	public void Camera_LooksAtTheIntroThenCyclesItsViewsAndFollowcamFollows ()
	{
		Start ("game", "seed", "1");
		PopupManager._instance.isShowingPopup = true;
		var camera = Camfollow.Obj.transform;
		Assert.Contains ("Camerahelpobj", Do ("wait 2"));
		Assert.True (Gamecontrol.Intronow);
		// During the intro the camera's pitch must match a rotation aimed at Lookobj, compared to
		// zero decimal places.
		Assert.Equal (Quaternion.LookRotation (Camfollow.Obj.Lookobj.position - camera.position).eulerAngles.x, camera.eulerAngles.x, 0);
		Do ("wait 4");
		Assert.Equal (12, camera.eulerAngles.x, 1);
		Do ("UIcontrol.StartCountDown", "wait 5.1");
		Assert.False (Gamecontrol.Intronow);
		// Each Checkcamveiew call steps to the next view. The first detaches the camera 5.5 up and
		// 12 behind the player, the second parents it to Fpsviewobj, and the fourth leaves
		// Camviewvalue at 1.
		Do ("Camfollow.Checkcamveiew", "wait 0.1");
		Assert.Null (camera.parent);
		Assert.Equal (new Vector3 (0, Player.position.y + 5.5f, Player.position.z - 12), camera.position);
		Do ("Camfollow.Checkcamveiew", "wait 0.1");
		Assert.Equal (Gamecontrol.Obj.Fpsviewobj.transform, camera.parent);
		var status = Do ("Camfollow.Checkcamveiew", "wait 0.6");
		Assert.Equal (new Vector3 (-0.05f, 0.24f, -0.4f), camera.localPosition);
		Assert.Equal (22, camera.localEulerAngles.x, 1);
		// Once this view has shown, the help object is gone and the Camhelp key is stored.
		Assert.DoesNotContain ("Camerahelpobj", status);
		Assert.True (PlayerPrefs.HasKey ("Camhelp"));
		Do ("Camfollow.Checkcamveiew", "wait 0.1");
		Assert.Equal (1, Camfollow.Obj.Camviewvalue);
		Assert.Equal (Player.position + new Vector3 (0, 3, -9), camera.position);
		Assert.Equal (Player.position + new Vector3 (0, 30, -10), Engine.objects.Find (thing => thing.name == "Followcam").transform.position);
	}

	[Fact]
	public void Road_TheCameraRayPlacesTheNextPieceAheadAndItBendsTheWorld ()
	{
		Start ("game", "seed", "1");
		Do ("wait 0.1");
		var loop = Loopcontrol.Obj;
		var first = loop.Alltracks [loop.Currenttracknumber];
		Do ("wait 5");
		var next = loop.Alltracks [loop.Currenttracknumber];
		Assert.NotSame (first, next);
		Assert.True (next.gameObject.activeSelf);
		// The piece placed by the camera ray sits at z 2000.
		Assert.Equal (2000, next.transform.position.z);
		Assert.False (first.Triggerobj.activeSelf);
		var target = UIcontrol.Obj.targetVector;
		Do ("wait 10");
		var bend = UIcontrol.Obj.sampleMat.GetVector ("_QOffset");
		// This passes only if the remaining gap is under 90% of target.y's size. For example, with
		// target.y at 10, bend.y must end within 9 of it.
		Assert.True (Math.Abs (target.y - bend.y) < Math.Abs (target.y) * 0.9f);
		// The first entry of allMaterials carries the same offset as sampleMat.
		Assert.Equal (bend.y, UIcontrol.Obj.allMaterials [0].GetVector ("_QOffset").y);
	}

	[Fact]
	public void Pause_StopsTimeAndHomeBanksTheRunsCoinsThenNextGoesToTheMenu ()
	{
		Start ("game", "seed", "1");
		Assert.True (Ride (10, () => AIvehilcecontrol.Obj.Coinsets.Count > 0));
		PlaceAhead (AIvehilcecontrol.Obj.Coinsets [0], 5);
		float time = Time.time;
		Assert.Contains ("Pauseset", Do ("wait 1", "UIcontrol.Showpauseset", "wait 1"));
		// Only the wait before the pause advances Time.time, so the second wait runs while time is
		// stopped.
		Assert.Equal (time + 1, Time.time, 3);
		Assert.DoesNotContain ("Pauseset", Do ("UIcontrol.Hidepauseset", "wait 1"));
		Assert.Equal (time + 2, Time.time, 3);
		int coins = Gamecontrol.Collectedcoins;
		var status = Do ("UIcontrol.Homeclicked", "wait 0.1");
		Assert.Contains ("Levelcompleteset", status);
		// The trailing space keeps a longer number that begins with the same digits from matching.
		Assert.Contains ($"totalcoins={coins} cash={coins} ", status);
		Assert.True (Gamecontrol.Gamestopnow);
		Assert.StartsWith ($"scene=Menu", Do ("UIcontrol.Nextbuttonclicked", "wait 0.1"));
		Assert.Equal (0, Gamecontrol.Collectedcoins);
		// After Next, the run's coins are zeroed but the banked cash remains.
		Assert.Equal (coins, Upgradepage.CheckCash ());
	}

	[Fact]
	public void Ads_TheRewardVideoPaysAndPageChangesCallTheAdService ()
	{
		var log = new StringWriter ();
		var error = Console.Error;
		// Standard error is captured so the ad lines can be searched, and the finally block
		// restores it.
		Console.SetError (log);
		try {
			Start ("game", "seed", "1");
			var status = Do ("wait 0.1", "UIcontrol.watchvideoRewardclicked", "UIcontrol.Showmoregamesfunc", "UIcontrol.Homeclicked", "wait 0.1");
			// The reward video adds 1000 coins, which Home banks as cash.
			Assert.Contains ("totalcoins=1000 cash=1000 ", status);
		} finally {
			Console.SetError (error);
		}
		Assert.Contains ("Ad: InGame 1", log.ToString ());
		Assert.Contains ("Ad: more games", log.ToString ());
		Assert.Contains ("Ad: LC 1", log.ToString ());
	}

	[Fact]
	public void Night_SetsTheNightColoursAndTurnsTheSportLightOn ()
	{
		Start ("game", "night", "seed", "1");
		Do ("wait 0.1");
		var hud = UIcontrol.Obj;
		Assert.Equal (hud.Nightcolor, RenderSettings.ambientLight);
		Assert.Equal (hud.Nightfogcolor, RenderSettings.fogColor);
		Assert.Same (hud.Nightskybox, RenderSettings.skybox);
		Assert.Equal (hud.Directionlightcolor, hud.Directionlightref.color);
		Assert.True (Gamecontrol.Obj.Sportlightobj.gameObject.activeSelf);
		Start ("game", "night", "multiplayer", "seed", "1");
		// The multiplayer night run must keep moving the AI even with its sport light cleared.
		AIcontrol.Obj.Sportlightobj = null;
		Do ("wait 6");
		Assert.True (AIcontrol.Travelleddistance > 0);
	}

	[Fact]
	public void HudExtras_HideHelpIsStoredAndTheHornBlows ()
	{
		Start ("game", "seed", "1");
		Assert.Contains ("helpObj", Do ("wait 6.1"));
		Assert.DoesNotContain ("helpObj", Do ("UIcontrol.HideHelp", "wait 0.1"));
		// Hiding help stores the text "false" under the showHelp key.
		Assert.Equal ("false", PlayerPrefs.GetString (UIcontrol.showHelp));
		Do ("UIcontrol.BlowHorn");
		Assert.Same (UIcontrol.Obj.carHornClip, UIcontrol.Obj.carHornSrc.clip);
		Assert.True (UIcontrol.Obj.carHornSrc.isPlaying);
	}
}
