using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RideTests
{
	[Fact]
	public void Ride_CountdownThenSpeedRisesToMaxspeedAndFallsBack ()
	{
		Start ("game", "seed", "1");
		Assert.Contains ("countdown=Count3", Do ("wait 2.1"));
		Assert.DoesNotContain ("Ingamecontrols", Do ("wait 2", "UIcontrol.Accelnow"));
		Assert.Contains ("countdown=Countgo", Do ("wait 1"));
		var status = Do ("wait 3");
		Assert.Contains ("speed=50 ", status);
		Assert.Contains ("Ingamecontrols", status);
		Assert.Equal (Gamecontrol.Obj.Maxspeed, Gamecontrol.Obj.speed);
		Assert.Equal (Mathf.CeilToInt (Player.position.z / 4).ToString (), UIcontrol.Obj.Ingamedistancetravelled.text);
		Do ("UIcontrol.Disablebooster", "wait 2");
		Assert.InRange (Gamecontrol.Obj.speed, 30, 40);
	}
}
