// Test helpers: start the program afresh, as a new process would, and play it through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	static Dictionary<FieldInfo, object> statics;

	// Puts every static back as it first was, with fresh empty collections, then starts as Main does.
	public static void Start (params string[] args)
	{
		statics ??= (from assembly in new [] { typeof (GameObject).Assembly, typeof (Gamecontrol).Assembly, typeof (Scenes).Assembly }
			from type in assembly.GetTypes () where !type.ContainsGenericParameters
			from field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) where !field.IsLiteral && !field.IsInitOnly
			select field).ToDictionary (field => field, field => field.GetValue (null));
		foreach (var (field, value) in statics)
			field.SetValue (null, value is ICollection && !(value is Array) ? Activator.CreateInstance (field.FieldType) : value);
		Program.Start (args);
	}

	// Runs the host's input lines and returns the last status line.
	public static string Do (params string[] lines)
	{
		string status = null;
		foreach (var line in lines)
			status = Program.Execute (line) ?? status;
		return status;
	}

	public static Transform Player => Gamecontrol.Obj.transform;

	// Rides with the throttle held, taking the video's resume after a crash, until done while riding
	// or until the time is up.
	public static bool Ride (float seconds, Func<bool> done)
	{
		for (float time = 0; time < seconds && (Gamecontrol.Gamestopnow || !done ()); time += 0.1f) {
			if (UIcontrol.Obj.Resumpageset.activeSelf)
				UIcontrol.Obj.watchvideobuttonclicked ();
			if (!Gamecontrol.Accel)
				UIcontrol.Obj.Accelnow ();
			Engine.Run (0.1f);
		}
		return !Gamecontrol.Gamestopnow && done ();
	}

	// Moves a scene object into the player's path, the given distance ahead.
	public static void PlaceAhead (GameObject thing, float distance, float side = 0) =>
		thing.transform.position = Player.position + new Vector3 (side, 0, distance);
}
