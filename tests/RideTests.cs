/*
 * Rides the game scene from a fixed seed and checks the run's rules through the status line and
 * the objects' fields: countdown and top speed, steering, nitro, magnet and coin pickups, spawned
 * and pooled traffic, overtakes, ramp jumps, and crashes with their resume and results pages. Ride
 * keeps the throttle held while waiting.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RideTests
{
	/// <summary>
	/// The first active traffic vehicle that passes the test, as its game object.
	/// </summary>
	static GameObject Hull (System.Func<MovingAICar, bool> which) =>
		AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Select (body => body.GetComponent<MovingAICar> ()).First (car => car.gameObject.activeSelf && which (car)).gameObject;

	[Fact]
	public void Ride_CountdownThenSpeedRisesToMaxspeedAndFallsBack ()
	{
		Start ("game", "seed", "1");
		// Count3 shows at 2.1 s; at 4.1 s the in-game controls are still hidden even with the
		// throttle pressed, and Countgo shows at 5.1 s.
		Assert.Contains ("countdown=Count3", Do ("wait 2.1"));
		Assert.DoesNotContain ("Ingamecontrols", Do ("wait 2", "UIcontrol.Accelnow"));
		Assert.Contains ("countdown=Countgo", Do ("wait 1"));
		// Three more seconds of throttle reach Maxspeed, which the status shows as 50.
		var status = Do ("wait 3");
		Assert.Contains ("speed=50 ", status);
		Assert.Contains ("Ingamecontrols", status);
		Assert.Equal (Gamecontrol.Obj.Maxspeed, Gamecontrol.Obj.speed);
		Assert.Contains ("speed=50 ", Do ("UIcontrol.BoosterClicked", "wait 2"));
		// The distance readout is z / 4 rounded up: at z = 401 it shows 101.
		Assert.Equal (Mathf.CeilToInt (Player.position.z / 4).ToString (), UIcontrol.Obj.Ingamedistancetravelled.text);
		Do ("UIcontrol.Disablebooster", "wait 2");
		Assert.InRange (Gamecontrol.Obj.speed, 30, 40);
	}

	[Fact]
	public void Steer_ArrowsOrTiltMoveTheRiderWithinTheRoad ()
	{
		Start ("game", "seed", "1");
		// Three seconds of left steering stop the rider at x = -5, and three seconds of tilt 0.3
		// stop it at x = 5.
		Assert.Contains ("Arrowkeycontrols", Do ("UIcontrol.ShowTitlcontrol", "UIcontrol.Leftmove", "wait 3"));
		Assert.Equal (-5, Player.position.x, 3);
		Do ("UIcontrol.Idlenow", "UIcontrol.Rightmove", "wait 0.5");
		Assert.InRange (Player.position.x, -4, -1);
		Assert.Contains ("Tiltcontrols", Do ("UIcontrol.Idlenow", "UIcontrol.Showarrowcontrol", "tilt 0.3", "wait 3"));
		Assert.Equal (5, Player.position.x, 3);
	}

	[Fact]
	public void Nitro_PickupsAndKeyFillItAndBoostDrainsItPastMaxspeed ()
	{
		Start ("game", "seed", "1");
		Assert.True (Ride (20, () => AIvehilcecontrol.Obj.Boosters.Exists (booster => booster.tag == "Booster")));
		var pickup = AIvehilcecontrol.Obj.Boosters.Find (booster => booster.tag == "Booster");
		float before = Gamecontrol.Obj.Boostercount;
		// Riding into the pickup hides it and adds 30 nitro.
		PlaceAhead (pickup, 5);
		Do ("wait 0.3");
		Assert.False (pickup.activeSelf);
		Assert.Equal (before + 30, Gamecontrol.Obj.Boostercount);
		Assert.Contains ("nitro=100 ", Do ("key LeftControl", "wait 0.1"));
		// One second of boost takes nitro from 100 to 90 and holds the speed 20 above Maxspeed.
		var status = Do ("UIcontrol.BoosterClicked", "wait 1");
		Assert.Equal (Gamecontrol.Obj.Maxspeed + 20, Gamecontrol.Obj.speed);
		Assert.Contains ("nitro=90 ", status);
		Assert.Contains ("Nitroeffect", status);
		Assert.True (Gamecontrol.Obj.Nitrosound.isPlaying);
		Assert.DoesNotContain ("Nitroeffect", Do ("UIcontrol.Disablebooster", "wait 0.1"));
		Assert.False (Gamecontrol.Obj.Nitrosound.isPlaying);
	}

	[Fact]
	public void Magnet_PullsTheCoinsAheadToTheRiderForSevenSeconds ()
	{
		Start ("game", "seed", "1");
		Assert.True (Ride (30, () => AIvehilcecontrol.Obj.Boosters.Exists (booster => booster.tag == "Magnet")));
		int before = Gamecontrol.Collectedcoins;
		PlaceAhead (AIvehilcecontrol.Obj.Boosters.Find (booster => booster.tag == "Magnet"), 2);
		// The coin set goes 15 ahead and 4 to the side; 1.5 s later five coins have been counted.
		PlaceAhead (AIvehilcecontrol.Obj.Coinsets [0], 15, 4);
		Assert.Contains ("Magneteffect", Do ("wait 1.5"));
		Assert.Equal (before + 5, Gamecontrol.Collectedcoins);
		Assert.Contains (Coinpool.Obj.Allcoins, coin => coin.activeSelf);
		// 7.1 s after the pickup the magnet has run out, and key F turns it on again.
		Assert.DoesNotContain ("Magneteffect", Do ("wait 5.6"));
		Assert.False (Gamecontrol.Magnetpower);
		Assert.Contains ("Magneteffect", Do ("key F", "wait 0.1"));
	}

	[Fact]
	public void Coins_RidingThroughThemCountsShowsAndPlaysTheEffect ()
	{
		Start ("game", "seed", "1");
		Assert.True (Ride (10, () => AIvehilcecontrol.Obj.Coinsets.Count > 0));
		int before = Gamecontrol.Collectedcoins;
		PlaceAhead (AIvehilcecontrol.Obj.Coinsets [0], 5);
		var status = Do ("wait 0.8");
		Assert.Contains ($"coins={before + 5} ", status);
		Assert.Contains ("Coineffect", status);
	}

	[Fact]
	public void Traffic_ComesAboveSpeed30DrivesBothWaysAndIsPooledThenReused ()
	{
		// With two-way traffic, vehicles left of the middle move at -20 along z, towards the
		// rider, and those right of it at +20.
		Start ("game", "twoway", "seed", "1");
		Do ("wait 3");
		Assert.Equal (10, AIvehilcecontrol.Obj.Allvehilces.Count);
		Assert.Empty (AIvehilcecontrol.Obj.Coinsets);
		foreach (var body in AIvehilcecontrol.Obj.Allvehiclesrigidbodies)
			Assert.Equal (body.transform.position.x < 0 ? -20 : 20, body.velocity.z);
		float interval = AIvehilcecontrol.Obj.AIgeneratetime;
		Do ("key Space");
		Assert.Equal (interval - 0.05f, AIvehilcecontrol.Obj.AIgeneratetime, 3);
		Assert.True (Ride (20, () => AIvehilcecontrol.Obj.Boosters.Count > 0));
		var booster = AIvehilcecontrol.Obj.Boosters [0];
		Do ("wait 2");
		Assert.Equal (25, booster.GetComponent<Rigidbody> ().velocity.z);
		PlaceAhead (booster, -60);
		Do ("wait 2");
		Assert.False (booster.activeSelf);
		Assert.True (Ride (120, () => AIvehilcecontrol.Obj.Poolvehicles.Count > 20));
		var pooled = AIvehilcecontrol.Obj.Poolvehicles [0];
		int made = AIvehilcecontrol.Obj.Allvehilces.Count;
		// The first pooled vehicle comes back with no new one made, more than 500 ahead of the
		// rider.
		Assert.True (Ride (5, () => pooled.activeSelf));
		Assert.Equal (made, AIvehilcecontrol.Obj.Allvehilces.Count);
		Assert.True (pooled.transform.position.z > Player.position.z + 500);
	}

	[Fact]
	public void Overtake_PassingAVehicleShowsItsScoreAndCountsIt ()
	{
		Start ("game", "seed", "1");
		Do ("UIcontrol.Accelnow", "wait 5");
		float nitro = Gamecontrol.Obj.Boostercount;
		PlaceAhead (Hull (car => true), 10, 3);
		var status = Do ("wait 1");
		Assert.Equal (1, UIcontrol.Obj.Overtakenvehiclecount);
		Assert.Equal (nitro + 10, Gamecontrol.Obj.Boostercount);
		// The score is the single digit after the plus sign, and the expert text shows only when
		// it is above 6.
		var score = int.Parse (System.Text.RegularExpressions.Regex.Match (status, "score=\"\\+(\\d)").Groups [1].Value);
		Assert.Equal (score > 6, UIcontrol.Obj.Experttextobj.activeSelf);
	}

	[Fact]
	public void RampJump_LiftsTheRiderScoresAStuntAddsNitroAndLands ()
	{
		Start ("game", "seed", "1");
		Do ("UIcontrol.Accelnow", "wait 5");
		var ramp = Hull (car => car.Rampobj != null);
		PlaceAhead (ramp, 6);
		Do ("wait 0.2");
		Assert.Equal ("Jump", Gamecontrol.Obj.Carjumpanim.trigger);
		Assert.False (ramp.GetComponent<MovingAICar> ().Rampobj.activeSelf);
		float nitro = Gamecontrol.Obj.Boostercount;
		// The jump scores a stunt of 8 to 10 within a second and adds 10 nitro.
		Assert.Matches ("score=\"[^\"]*\\+(8|9|10)", Do ("wait 1"));
		Assert.Equal (nitro + 10, Gamecontrol.Obj.Boostercount);
		Assert.True (Ride (5, () => Camfollow.Obj.Cameranim.trigger == "Shakenow"));
		Assert.True (Gamecontrol.Obj.Landsoundsource.isPlaying);
		Assert.Contains ("speed=50 ", Do ("wait 0.5"));
		Do ("key Q");
		Assert.Equal ("Leftdrift", Gamecontrol.Obj.Carjumpanim.trigger);
		Do ("key E");
		Assert.Equal ("Rightdrift", Gamecontrol.Obj.Carjumpanim.trigger);
	}

	[Fact]
	public void Crash_StopsTheRunThenResumesWithAShieldOrRunsOutToTheResults ()
	{
		Start ("game", "seed", "1");
		Do ("UIcontrol.Accelnow", "wait 5");
		PlaceAhead (Hull (car => car.Rampobj == null), 4);
		var status = Do ("wait 0.5");
		// A head-on hit empties health, shows Glasseffectimage and plays one of voice clips 8 to
		// 10.
		Assert.Contains ("health=0 ", status);
		Assert.Contains ("Glasseffectimage", status);
		Assert.InRange (System.Array.IndexOf (Gamecontrol.Obj.Playervoiceclips, Gamecontrol.Obj.Playervoicesource.clip), 8, 10);
		Assert.True (Gamecontrol.Gamestopnow);
		Assert.Contains ("Resumpageset", Do ("wait 1.6"));
		// After the video the resume page goes at once, but the run stays stopped until between
		// 4.9 and 5.1 s, then restarts at full health with a shield that is gone 3 s later.
		Assert.DoesNotContain ("Resumpageset", Do ("UIcontrol.watchvideobuttonclicked", "wait 4.9"));
		Assert.True (Gamecontrol.Gamestopnow);
		status = Do ("wait 0.2");
		Assert.False (Gamecontrol.Gamestopnow);
		Assert.Contains ("health=100 ", status);
		Assert.Contains ("Shieldobj", status);
		Assert.DoesNotContain ("Shieldobj", Do ("wait 3"));

		Do ("UIcontrol.Accelnow", "wait 1");
		// A bare box with no Rigidbody costs 10 health instead of ending the run.
		var wall = new GameObject ("Wall");
		wall.AddComponent<BoxCollider> ();
		PlaceAhead (wall, 4);
		Assert.Contains ("health=90 ", Do ("wait 0.5"));
		// The second crash offers the resume page; left untaken, the run ends on the results page
		// as a failed challenge.
		PlaceAhead (Hull (car => car.Rampobj == null && car.transform.position.z > Player.position.z + 20), 4);
		Assert.Contains ("Resumpageset", Do ("wait 2.5"));
		status = Do ("wait 5");
		Assert.Contains ("Levelcompleteset", status);
		Assert.DoesNotContain ("Resumpageset", status);
		Assert.True (UIcontrol.Obj.Challengefailed);
	}
}
