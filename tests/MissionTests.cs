/*
 * Plays each mission kind and the multiplayer race, mostly through Play.Ride and by setting scene
 * objects in the rider's path with PlaceAhead. Missions 0 to 4 start from a fixed seed and must
 * end in a win that unlocks one challenge and saves the coins as cash. Further cases cover the
 * timer running out and its resume, the mission panel's toggle button, and rivals boosting on
 * their own.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MissionTests
{
	/// <summary>
	/// Live traffic more than 20 units ahead of the rider, found through the vehicles' rigidbodies.
	/// </summary>
	static MovingAICar[] Cars => AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Select (body => body.GetComponent<MovingAICar> ())
		.Where (car => car.gameObject.activeSelf && car.transform.position.z > Player.position.z + 20).ToArray ();

	static bool Heavy (MovingAICar car) => car.transform.parent.name.Contains ("Heavy");

	[Theory]
	[InlineData (0, "COLLECT 3 CASH")]
	[InlineData (1, "TRAVEL 200 DISTANCE")]
	[InlineData (2, "OVERTAKE 2 HEAVY VEHICLES")]
	[InlineData (3, "REACH CHECK POINT ")]
	[InlineData (4, "PERFORM 1 STUNTS ")]
	public void Mission_MetShowsCompletedAndWinsWithUnlockAndReward (int number, string text)
	{
		Start ("game", "mission", number.ToString (), "seed", "2");
		Assert.Contains ($"mission=\"{text}\" timer=0:59 ", Do ("UIcontrol.Accelnow", "wait 7.1"));
		// Ride returns false when nothing turns up in time, and then no object is moved.
		if (number == 0 && Ride (10, () => AIvehilcecontrol.Obj.Coinsets.Count > 0))
			PlaceAhead (AIvehilcecontrol.Obj.Coinsets [0], 10);
		// Two heavy vehicles go 10 and 20 ahead, 3 to either side, so riding straight passes both.
		if (number == 2 && Ride (30, () => Cars.Count (Heavy) > 1)) {
			PlaceAhead (Cars.First (Heavy).gameObject, 10, 3);
			PlaceAhead (Cars.Last (Heavy).gameObject, 20, -3);
		}
		if (number == 4)
			PlaceAhead (Cars.First (car => car.Rampobj).gameObject, 6);
		// Distance and checkpoint missions get no placed objects and rely on the ride alone.
		Assert.True (Ride (50, () => UIcontrol.Obj.Missioncompletednow));
		var status = Program.Status ();
		Assert.Contains ("mission=\"MISSION COMPLETED!\"", status);
		Assert.True (status.Contains ("Shieldobj"), status);
		status = Do ("wait 3");
		Assert.Contains ("result=\"YOU WON!\"", status);
		Assert.Contains ("Levelcompleteset", status);
		Assert.True (Gamecontrol.Gamestopnow);
		Assert.Equal (1, PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked));
		// Cash read back equals the run's coins, since Start cleared PlayerPrefs along with every
		// other static collection.
		Assert.True (Gamecontrol.Collectedcoins >= 500);
		Assert.Equal (Gamecontrol.Collectedcoins, Upgradepage.CheckCash ());
	}

	[Fact]
	public void MissionTimer_RunningOutOffersTheResumePageWhichRestartsIt ()
	{
		// The timer reads 0:59 at 7.1 s and 0:01 at 65.1 s; one more second ends it.
		Start ("game", "mission", "0", "seed", "1");
		Assert.Contains ("timer=0:59 ", Do ("wait 7.1"));
		Assert.Contains ("timer=0:01 ", Do ("wait 58"));
		var status = Do ("wait 1");
		Assert.Contains ("Resumpageset", status);
		Assert.True (Gamecontrol.Gamestopnow);
		Assert.Contains ("timer=0:59 ", Do ("UIcontrol.watchvideobuttonclicked", "wait 6.1"));
		Assert.False (Gamecontrol.Gamestopnow);

		var button = UIcontrol.Obj.missionToggleButton.transform;
		Assert.Contains ("Missionobj", Do ("UIcontrol.MissionObjToggle", "wait 0.1"));
		Assert.Equal (180, button.eulerAngles.z, 1);
		Assert.DoesNotContain ("Missionobj", Do ("UIcontrol.MissionObjToggle", "wait 0.1"));
		// AutoToggleRotate puts the button back to 0 degrees with no wait in between.
		Do ("UIcontrol.MissionObjToggle", "UIcontrol.AutoToggleRotate");
		Assert.Equal (0, button.eulerAngles.z, 1);
	}

	[Theory]
	[InlineData (false, "YOU LOSE!")]
	[InlineData (true, "YOU WON!")]
	public void Race_TheRivalRidesAndBoostsAndWhoeverReachesTheCheckpointFirstDecides (bool playerFirst, string result)
	{
		Start ("game", "multiplayer", "seed", "1");
		var status = Do ("wait 1");
		Assert.Contains ("mission=\"REACH CHECK POINT!\"", status);
		Assert.Contains ("Multiplayerset", status);
		var rival = AIcontrol.Obj;
		Assert.True (Ride (40, () => rival.Boosterclicked));
		Assert.True (rival.Nitroeffect.activeSelf);
		Assert.InRange (System.Array.IndexOf (rival.Playervoiceclips, rival.Playervoicesource.clip), 0, 10);
		Assert.NotEqual (2, rival.transform.position.x);
		// Each icon sits at distance × 400 / target along x; a rival 250 into a 1000 race would be
		// at 100.
		Assert.Equal (AIcontrol.Travelleddistance * 400 / UIcontrol.Obj.Multiplayertargetdistance, UIcontrol.Obj.AIplayericon.transform.localPosition.x, 1);
		Assert.Equal (Gamecontrol.Travelleddistance * 400 / UIcontrol.Obj.Multiplayertargetdistance, UIcontrol.Obj.Playericon.transform.localPosition.x, 1);
		// A side offset of minus the rider's x puts the checkpoint at world x 0, and it lies 10
		// beyond whichever rider is meant to arrive first.
		PlaceAhead (UIcontrol.Obj.Checkpointobj, (playerFirst ? Player : rival.transform).position.z - Player.position.z + 10, -Player.position.x);
		Assert.Contains ($"result=\"{result}\"", Do ("wait 3"));
		Assert.Equal (playerFirst, Upgradepage.CheckCash () >= UIcontrol.Obj.Multiplayerrewardvalue);
	}

	[Fact]
	public void Race_EachOfTwoRivalsBoostsOnItsOwn ()
	{
		Start ("game", "multiplayer", "seed", "1");
		var rival = AIcontrol.Obj;
		rival.Boostercount = 50;
		// A clone of the rival 4 units to its left; boosting the first must change neither the
		// clone's nitro count nor its effect.
		var second = Object.Instantiate (rival.gameObject, rival.transform.position + new Vector3 (-4, 0, 0), Quaternion.identity).GetComponent<AIcontrol> ();
		Do ("wait 6");
		rival.Enablebooster ();
		Do ("wait 2");
		Assert.True (rival.IsBooster);
		Assert.False (second.Nitroeffect.activeSelf);
		Assert.Equal (50, second.Boostercount);
	}
}
