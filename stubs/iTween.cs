// Stand-in for the iTween tweening plug-in: MoveTo and RotateTo move or turn an object, in local
// space when "islocal" is set, linearly over "time" seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	bool turning, local;
	float duration, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) => Launch (target, args, false);

	public static void RotateTo (GameObject target, Hashtable args) => Launch (target, args, true);

	/// <summary>
	/// Any easetype in args is ignored and every move is linear, while the real iTween eases by the
	/// given type, easeOutExpo by default.
	/// </summary>
	static void Launch (GameObject target, Hashtable args, bool turning)
	{
		var tween = target.AddComponent<iTween> ();
		tween.turning = turning;
		tween.local = args ["islocal"] is true;
		tween.duration = Convert.ToSingle (args ["time"]);
		tween.from = tween.Current;
		tween.to = new Vector3 (Convert.ToSingle (args ["x"]), Convert.ToSingle (args ["y"]), Convert.ToSingle (args ["z"]));
	}

	Vector3 Current {
		get => turning ? (local ? transform.localEulerAngles : transform.eulerAngles) : (local ? transform.localPosition : transform.position);
		set {
			if (turning && local) transform.localEulerAngles = value;
			else if (turning) transform.eulerAngles = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		Current = Vector3.Lerp (from, to, elapsed / duration);
		if (elapsed >= duration)
			Destroy (this);
	}
}
