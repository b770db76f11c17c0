// The start: plays Unity's part for the game's scripts. It sets what the menu would choose, builds
// the scene (Scenes), runs frames and reads taps and keys from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Builds the scene from the command-line words, then treats each line of standard input as one
	/// input until input ends. A failing line is reported and the loop goes on, but Start runs
	/// outside the try, so a bad flag ends the program.
	/// </summary>
	public static void Main (string[] args)
	{
		Start (args);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				var status = Execute (line.Trim ());
				if (status != null)
					Console.WriteLine (status);
			} catch (Exception error) {
				Console.WriteLine ("error: " + (error.InnerException ?? error).Message);
			}
		}
	}

	// game [twoway] [night] [mission N] [multiplayer] [seed N], or menu.
	public static void Start (string[] args)
	{
		// Reads the word after a flag, so "mission 4" gives 4; a flag given last throws
		// IndexOutOfRangeException.
		int Number (string word) => int.Parse (args [Array.IndexOf (args, word) + 1]);
		Menupage.Checkistwoway = args.Contains ("twoway");
		Menupage.Nightmode = args.Contains ("night");
		Menupage.IsMultiplayer = args.Contains ("multiplayer");
		Menupage.Missionmode = args.Contains ("mission");
		if (Menupage.Missionmode)
			UIcontrol.Missionnumber = Number ("mission");
		if (args.Contains ("seed"))
			UnityEngine.Random.InitState (Number ("seed"));
		// LoadScene builds through this delegate, so it must be set first; without "menu" the Game
		// scene is loaded.
		SceneManager.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene (args.Contains ("menu") ? "Menu" : "Game");
	}

	// One input line: wait S, key NAME, tilt X, type TEXT, or Type.Method [arg] as a button's OnClick.
	public static string Execute (string line)
	{
		// At most two parts, so "type two words" keeps its space inside the argument.
		var words = line.Split (' ', 2);
		var argument = words.Length > 1 ? words [1] : null;
		switch (words [0]) {
		case "":
			return null;
		case "wait":
			// Invariant culture reads "0.5" the same in every locale; Engine.Run rounds to whole
			// 0.02-second frames, so "wait 1" runs 50 frames.
			Engine.Run (float.Parse (argument, CultureInfo.InvariantCulture));
			return Status ();
		case "key":
			Input.Press (Enum.Parse<KeyCode> (argument));
			// One frame runs so the scripts see the press in Update; Step clears pressed keys when
			// the frame ends.
			Engine.Step ();
			return null;
		case "tilt":
			Input.acceleration = new Vector3 (float.Parse (argument, CultureInfo.InvariantCulture), 0, 0);
			return null;
		case "type":
			// Writes into the first active InputField in scene order; with none, First throws and
			// the line is reported as an error.
			Engine.objects.Select (gameObject => gameObject.GetComponent<InputField> ()).First (field => field && field.gameObject.activeInHierarchy).text = argument ?? "";
			return null;
		}
		int dot = words [0].IndexOf ('.');
		// "Upgradepage.Addcash 100" finds the type Upgradepage in the assembly that holds
		// Gamecontrol, then its method Addcash.
		var type = dot < 0 ? null : typeof (Gamecontrol).Assembly.GetType (words [0].Substring (0, dot));
		var method = type?.GetMethod (words [0].Substring (dot + 1)) ?? throw new ArgumentException ("unknown input: " + line);
		var target = Engine.objects.Select (gameObject => gameObject.GetComponent (type)).FirstOrDefault (component => component);
		var parameters = method.GetParameters ();
		// Only the first parameter is filled, from the argument text, so "100" becomes the int
		// 100; a method with no parameters gets null.
		method.Invoke (target, parameters.Length == 0 ? null : new [] { Convert.ChangeType (argument, parameters [0].ParameterType, CultureInfo.InvariantCulture) });
		return null;
	}

	public static string Status ()
	{
		var status = $"scene={Scenes.current} time={Time.time:0.00}";
		if (Scenes.current == "Game") {
			var hud = UIcontrol.Obj;
			var scores = hud.Scoretexts.Where (score => score.gameObject.activeSelf).Select (score => score.text);
			status += $" distance={hud.Ingamedistancetravelled.text} speed={hud.Bikespeedtext.text} coins={hud.Ingamecollectedcoins.text}"
				+ $" nitro={hud.Boosterfillimg.fillAmount * 100:0} health={Gamecontrol.Obj.Health} countdown={hud.Countdownimg.sprite?.name}"
				+ $" score=\"{string.Join (" ", scores)}{(hud.Experttextobj.activeSelf ? " " + hud.Experttext.text : "")}\""
				+ $" mission=\"{hud.MissionText.text}\" timer={hud.Missiontimershowtext.text} result=\"{hud.Multiplayertext.text}\" totalcoins={hud.Totalcoins.text}";
		}
		// Cash comes from PlayerPrefs, so it shows in both scenes; showing lists the names of
		// recorded panels active in the hierarchy.
		return status + $" cash={Upgradepage.CheckCash ()} showing={string.Join (",", Scenes.panels.Where (panel => panel.activeInHierarchy).Select (panel => panel.name))}";
	}
}
