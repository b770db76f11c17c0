// Stand-in for the ad service: it logs the ads it would show, and every rewarded video counts as
// watched to the end.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	public enum PageType
	{
		InGame,
		PreLF,
		LF,
		LC
	}

	void Awake ()
	{
		instance = this;
	}

	public void RunActions (PageType page, int count, int distance = 0)
	{
		Debug.Log ("Ad: " + page + " " + count + " " + distance);
	}

	public void ShowMoreGames ()
	{
		Debug.Log ("Ad: more games");
	}

	public void ShowRewardVideoWithCallback (System.Action<bool> callback)
	{
		Debug.Log ("Ad: reward video");
		callback (true);
	}
}
