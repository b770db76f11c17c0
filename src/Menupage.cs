using UnityEngine;

/// <summary>
/// The menu scene's page. Its static flags hold the kind of run chosen for the Game scene.
/// </summary>
public class Menupage : MonoBehaviour
{
	public static Menupage Obj;

	public static bool Nightmode, Checkistwoway, Missionmode, IsMultiplayer;

	public GameObject Menuobj, Fadeobj, Profilepageobj;

	void Awake ()
	{
		Obj = this;
	}

	void Start ()
	{
		// Profilepage hides itself in Awake and closes again in OnEnable once a name is stored.
		Profilepageobj.SetActive (true);
	}

	/// <summary>
	/// The fade object hides itself again through Disableit.
	/// </summary>
	public static void Showfadeobj ()
	{
		Obj.Fadeobj.SetActive (true);
	}

	public void Menupageup ()
	{
		Menuobj.SetActive (true);
	}
}
