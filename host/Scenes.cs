// Builds the Game and Menu scenes in code, as Unity would load them: the objects that the scripts'
// fields, lookups and Resources.Load paths name, wired as the scenes wire them. Art is blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Name of the scene built last, read by Program.Status.
	/// </summary>
	public static string current;

	// The blank panels and pages, whose showing the status line reports.
	public static List<GameObject> panels = new List<GameObject> ();

	/// <summary>
	/// Reached through SceneManager.sceneBuilder. Panels is emptied first so the status line lists
	/// only this scene's, and any name other than "Menu" builds the Game scene.
	/// </summary>
	public static void Build (string scene)
	{
		current = scene;
		panels.Clear ();
		if (scene == "Menu")
			BuildMenu ();
		else
			BuildGame ();
	}

	/// <summary>
	/// The parent is set before localPosition, so the position is relative to that parent, e.g. the
	/// camera at (0, 1.2, 0.4) on the player; activity is set last.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
	{
		var gameObject = new GameObject (name) { tag = tag };
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = position;
		gameObject.SetActive (active);
		return gameObject;
	}

	/// <summary>
	/// Panels start hidden unless asked otherwise and are recorded for the status line.
	/// </summary>
	static GameObject Panel (string name, Transform parent, bool active = false)
	{
		var panel = Make (name, parent, active: active);
		panels.Add (panel);
		return panel;
	}

	static void Box (GameObject gameObject, Vector3 center, Vector3 size, bool trigger = false)
	{
		var box = gameObject.AddComponent<BoxCollider> ();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	// Fills each engine-typed field left empty with a blank, as a loaded scene fills it: a hidden
	// panel for a GameObject, an object holding the component, an empty list, eleven of each in an
	// array (the voice clips reach index 10).
	static void Fill (Component script, Transform parent)
	{
		foreach (var field in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			var type = field.FieldType;
			// && binds tighter than ||, so a private field without SerializeField is skipped, and
			// so is any field already holding a value, except an engine object that tests false.
			// Ints and set references therefore stay; only null references and dead engine objects
			// are filled.
			if (!field.IsPublic && !field.IsDefined (typeof (SerializeField)) || field.GetValue (script) is object value && !(value is Object engineObject && !engineObject))
				continue;
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))
				field.SetValue (script, Activator.CreateInstance (type));
			else if (type.IsArray && IsEngineType (type.GetElementType ())) {
				// Eleven blanks named after the field, e.g. Scoretexts0 to Scoretexts10; arrays of
				// script or plain types stay null.
				var array = Array.CreateInstance (type.GetElementType (), 11);
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Blank (type.GetElementType (), field.Name + i, parent), i);
				field.SetValue (script, array);
			} else if (IsEngineType (type))
				field.SetValue (script, Blank (type, field.Name, parent));
		}
	}

	/// <summary>
	/// An engine type comes from UnityEngine.Object's assembly and derives from it, but is no
	/// MonoBehaviour, so fields referring to the game's scripts are never filled.
	/// </summary>
	static bool IsEngineType (Type type) => type.Assembly == typeof (Object).Assembly && typeof (Object).IsAssignableFrom (type) && !typeof (MonoBehaviour).IsAssignableFrom (type);

	/// <summary>
	/// A GameObject becomes a hidden panel and an asset such as a Material is made with no
	/// GameObject. A component gets an active holder under parent; for a Transform the holder's own
	/// is returned rather than a second one added.
	/// </summary>
	static Object Blank (Type type, string name, Transform parent)
	{
		if (type == typeof (GameObject))
			return Panel (name, parent);
		if (!typeof (Component).IsAssignableFrom (type)) {
			var asset = (Object)Activator.CreateInstance (type);
			asset.name = name;
			return asset;
		}
		var holder = Make (name, parent);
		return type == typeof (Transform) ? holder.transform : holder.AddComponent (type);
	}

	static void BuildGame ()
	{
		Prefabs ();

		var player = Make ("Player");
		player.AddComponent<Rigidbody> ();
		Box (player, new Vector3 (0, 0.75f, 0), new Vector3 (0.8f, 1.5f, 2));
		var game = player.AddComponent<Gamecontrol> ();
		// Fields set before Fill keep their values, since Fill only fills empty ones.
		game._Bikerigidbody = player.GetComponent<Rigidbody> ();
		game.Fpsviewobj = Make ("Fpsview", player.transform, new Vector3 (0, 1.2f, 0.4f));
		game.Chasisobj = Make ("Chasis", player.transform);
		game.Coineffect = new GameObject[3];
		for (int i = 0; i < game.Coineffect.Length; i++) {
			game.Coineffect [i] = Panel ("Coineffect", player.transform);
			game.Coineffect [i].AddComponent<ParticleSystem> ();
			game.Coineffect [i].AddComponent<Disableit> ();
		}
		Fill (game, player.transform);
		// Fill made this an active holder; it starts switched off.
		game.Sportlightobj.gameObject.SetActive (false);

		var rig = Make ("Camerarig", null, new Vector3 (0, 2, -5));
		var camfollow = rig.AddComponent<Camfollow> ();
		camfollow._Camobj = Make ("Camera", rig.transform).AddComponent<Camera> ();
		camfollow.Lookobj = Make ("Lookobj", player.transform, new Vector3 (0, 1, 5)).transform;
		Fill (camfollow, rig.transform);
		var followcam = Make ("Followcam").AddComponent<Followcam> ();
		followcam.Playeobj = player;
		followcam.Distance = 10;
		followcam.Height = 30;

		var canvas = Make ("Canvas");
		var hud = canvas.AddComponent<UIcontrol> ();
		Fill (hud, canvas.transform);
		hud.allMaterials.Add (new Material { name = "Road" });
		// The booster bar starts empty, so the status line reads nitro=0.
		hud.Boosterfillimg.fillAmount = 0;
		hud.Nightcolor = new Color (0.1f, 0.1f, 0.25f);
		hud.Nightfogcolor = new Color (0.05f, 0.05f, 0.1f);
		hud.Directionlightcolor = new Color (0.3f, 0.3f, 0.5f);
		foreach (var score in hud.Scoretexts) {
			score.gameObject.SetActive (false);
			score.gameObject.AddComponent<Disableit> ();
		}
		hud.Experttextobj.AddComponent<Disableit> ();
		// One mission per Missiontype value, in declaration order, all with the same targets.
		var kinds = (UIcontrol.Missiondata.Missiontype[])Enum.GetValues (typeof (UIcontrol.Missiondata.Missiontype));
		hud.Allmissions = Array.ConvertAll (kinds, kind => new UIcontrol.Missiondata {
			Currentmissintype = kind, Missiontime = 60, Missionrewardvalue = 500,
			Cointargetvalue = 3, Distancevalue = 200, Overtakevalue = 2, Checkpointdistance = 150, Noofstunts = 1
		});

		Fill (Make ("AIvehilcecontrol").AddComponent<AIvehilcecontrol> (), null);
		Make ("Coinpool").AddComponent<Coinpool> ();
		var theme = Make ("ThemeManager").AddComponent<ThemeManager> ();
		theme.activeThemePieces = new List<Trackpiece> ();
		for (int i = 0; i < 3; i++) {
			var piece = Make ("Track" + i, active: false);
			// Slab k is centred at z = 200k - 100 and is 200 long, so the ten slabs run from z
			// -200 to 1800; with centre -0.45 and height 1.1 their tops sit at y 0.1.
			for (int k = 0; k < 10; k++)
				Box (Make ("Road" + k, piece.transform, new Vector3 (0, 0, 200 * k - 100), "Base"), new Vector3 (0, -0.45f, 0), new Vector3 (14, 1.1f, 200));
			foreach (int side in new [] { -1, 1 }) {
				// Edges at x ±6.5, 1 wide, cover x 6 to 7 on each side of the 14-wide road; 2000
				// long around z 800, they match the slabs' -200 to 1800.
				var edge = Make ("Edge", piece.transform, new Vector3 (6.5f * side, 0, 800));
				edge.layer = 13;
				Box (edge, new Vector3 (0, 1.5f, 0), new Vector3 (1, 3, 2000));
			}
			var track = piece.AddComponent<Trackpiece> ();
			// A 20-long trigger, 10 high, centred at z 100 on the piece.
			track.Triggerobj = Make ("Attachtrack", piece.transform, new Vector3 (0, 0, 100), "Attachtrack");
			Box (track.Triggerobj, new Vector3 (0, 5, 0), new Vector3 (14, 10, 20), true);
			theme.activeThemePieces.Add (track);
		}
		Make ("Loopcontrol").AddComponent<Loopcontrol> ();
		Make ("PopupManager").AddComponent<PopupManager> ();
		Make ("AdManager").AddComponent<AdManager> ();

		// A rival exists only in multiplayer, 2 to the right of the player under a Riders object;
		// its ray origins are 1.5 ahead, the side ones also 1.5 to each side.
		if (Menupage.IsMultiplayer) {
			var rival = Make ("Rival", Make ("Riders").transform, new Vector3 (2, 0, 0));
			rival.AddComponent<Rigidbody> ();
			Box (rival, new Vector3 (0, 0.75f, 0), new Vector3 (0.8f, 1.5f, 2));
			var ai = rival.AddComponent<AIcontrol> ();
			ai.RaycastForward = Make ("RaycastForward", rival.transform, new Vector3 (0, 0.75f, 1.5f));
			ai.RaycastLeft = Make ("RaycastLeft", rival.transform, new Vector3 (-1.5f, 0.75f, 1.5f));
			ai.RaycastRight = Make ("RaycastRight", rival.transform, new Vector3 (1.5f, 0.75f, 1.5f));
			ai.Chasisobj = Make ("Chasis", rival.transform);
			Fill (ai, rival.transform);
		}
	}

	// Prefabs/Vehicle1..15 (3, 8 and 13 heavy; 5, 10 and 15 carry a ramp), Coinset, Booster,
	// Coinobj, Checkpoint and MultiplayerCheckpoint.
	static void Prefabs ()
	{
		for (int n = 1; n <= 15; n++) {
			// n % 5 == 3 marks 3, 8 and 13 heavy; the name gets " Heavy" but the Resources path
			// below does not.
			string heavy = n % 5 == 3 ? " Heavy" : "";
			var vehicle = Make ("Vehicle" + n + heavy);
			var hull = Make ("Hull", vehicle.transform, tag: "AI");
			hull.AddComponent<Rigidbody> ();
			var car = hull.AddComponent<MovingAICar> ();
			car.Vehiclesound = hull.AddComponent<AudioSource> ();
			// 5, 10 and 15 get a ramp box instead of a hull box. Both hull boxes stand on y 0: a
			// 1.5-high box centred at 0.75, or a heavy 3-high one centred at 1.5 and 8 long.
			if (n % 5 == 0) {
				car.Rampobj = Make ("Ramp", hull.transform, tag: "Ramp");
				Box (car.Rampobj, new Vector3 (0, 0.5f, 0), new Vector3 (3, 1, 4));
			} else
				Box (hull, new Vector3 (0, heavy == "" ? 0.75f : 1.5f, 0), heavy == "" ? new Vector3 (1.8f, 1.5f, 4) : new Vector3 (2.2f, 3, 8));
			Box (Make ("Scoretrigger" + heavy, hull.transform, tag: "Scoretrigger"), new Vector3 (0, 1, 0), new Vector3 (7, 2, 1), true);
			Resources.Add ("Prefabs/Vehicle" + n, vehicle);
		}

		var coinset = Make ("Coinset");
		coinset.AddComponent<Coinset> ();
		// Five coins 4 apart along z, from 0 to 16, at height 1.
		for (int i = 0; i < 5; i++)
			Box (Make ("Coin", coinset.transform, new Vector3 (0, 1, 4 * i), "Coin"), default, Vector3.one, true);
		Resources.Add ("Coinset", coinset);

		var booster = Make ("Booster");
		var checkbooster = booster.AddComponent<Checkbooster> ();
		checkbooster._Currentboosterrigidbody = booster.AddComponent<Rigidbody> ();
		checkbooster.Boosterobj = Make ("Boosterobj", booster.transform);
		checkbooster.Magnetobj = Make ("Magnetobj", booster.transform);
		Box (booster, default, new Vector3 (2, 2, 2), true);
		Resources.Add ("Booster", booster);

		var coin = Make ("Coinobj", tag: "Coin");
		coin.AddComponent<Disableit> ();
		Box (coin, default, Vector3.one, true);
		Resources.Add ("Coinobj", coin);

		// For the multiplayer one, the Resources path and the tag differ only in case.
		foreach (var (path, tag) in new [] { ("Checkpoint", "Checkpoint"), ("MultiplayerCheckpoint", "Multiplayercheckpoint") }) {
			var checkpoint = Make (path, tag: tag);
			Box (checkpoint, new Vector3 (0, 5, 0), new Vector3 (14, 10, 4), true);
			Resources.Add (path, checkpoint);
		}
	}

	/// <summary>
	/// Menu and the four pages are made active so the engine wakes them; Fade starts hidden.
	/// </summary>
	static void BuildMenu ()
	{
		var canvas = Make ("Canvas");
		var menu = canvas.AddComponent<Menupage> ();
		menu.Menuobj = Panel ("Menu", canvas.transform, true);
		menu.Fadeobj = Panel ("Fade", canvas.transform);
		menu.Fadeobj.AddComponent<Disableit> ();
		var settings = Panel ("Settingspage", canvas.transform, true).AddComponent<Settingspage> ();
		// Each page's blanks are made under the page itself.
		Fill (settings, settings.transform);
		var store = Panel ("Storepage", canvas.transform, true).AddComponent<Storepage> ();
		Fill (store, store.transform);
		Panel ("Upgradepage", canvas.transform, true).AddComponent<Upgradepage> ();
		var profile = Panel ("Profilepage", canvas.transform, true).AddComponent<Profilepage> ();
		Fill (profile, profile.transform);
		// The validation text's object is listed too, so whether it is showing appears in the
		// status line.
		panels.Add (profile.Validationtext.gameObject);
		menu.Profilepageobj = profile.gameObject;
	}
}
