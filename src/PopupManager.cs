using UnityEngine;

/// <summary>
/// While a popup is showing, Gamecontrol and UIcontrol hold back the start of the run.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public static PopupManager _instance;

	public bool isShowingPopup;

	void Awake ()
	{
		_instance = this;
	}
}
