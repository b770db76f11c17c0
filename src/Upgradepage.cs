using UnityEngine;

/// <summary>
/// Upgrade popup. It also owns the PlayerPrefs keys of the player's profile, progress and cash.
/// </summary>
public class Upgradepage : MonoBehaviour
{
	public static Upgradepage Obj;

	public static string Totalchallengesunlocked = "Totalchallengesunlocked", Username = "Username", Selecteduserpicindex = "Selecteduserpicindex", Totalcash = "Totalcash";

	void Awake ()
	{
		Obj = this;
		gameObject.SetActive (false);
	}

	public static void Addcash (int value)
	{
		PlayerPrefs.SetInt (Totalcash, CheckCash () + value);
	}

	public static int CheckCash ()
	{
		return PlayerPrefs.GetInt (Totalcash);
	}

	public void Upgradeup ()
	{
		gameObject.SetActive (true);
	}
}
