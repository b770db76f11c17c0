using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the track pieces of the active theme, which Loopcontrol cycles.
/// </summary>
public class ThemeManager : MonoBehaviour
{
	public static ThemeManager _instance;

	public List<Trackpiece> activeThemePieces;

	void Awake ()
	{
		_instance = this;
	}
}
