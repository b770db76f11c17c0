/*
 * Runs the settings popup. Settingsup turns it on and fires "Setin"; SettingsDown fires "Setout"
 * and turns it off a second later so the animation can play out. Muting sets the static IsMute
 * flag and the global AudioListener volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settingspage : MonoBehaviour
{

    public Animator Setanim;
    public static bool IsMute;

    //Settings obj
    public static Settingspage Obj = null;
    public GameObject Soundon, Soundoff;

    //Awake
    void Awake()
    {
        Obj = this;
        gameObject.SetActive(false);
    }

    //Use this for initialization
    void Start()
    {

    }

    public void Soundonfunc()
    {
        IsMute = false;
        CheckSoundStatus();
        AudioListener.volume = 1;
    }

    public void Soundofffunc()
    {
        IsMute = true;
        AudioListener.volume = 0;
        CheckSoundStatus();
    }

    /// <summary>
    /// Exactly one of the two objects stays visible: Soundon while muted, Soundoff otherwise, so
    /// the one shown is named for the opposite of the current state.
    /// </summary>
    void CheckSoundStatus()
    {
        Soundoff.SetActive(false);
        Soundon.SetActive(false);
        if (IsMute)
        {
            Soundon.SetActive(true);
        }
        else
        {
            Soundoff.SetActive(true);
        }
    }

    //Settings sets
    public void Settingsup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        CheckSoundStatus();
    }

    public void SettingsDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
    }

    public void ShowMenunow()
    {
        SettingsDown();
        // Menupageup runs half a second after the close animation starts.
        Menupage.Obj.Invoke("Menupageup", 0.5f);
    }

    public void Closepopup()
    {
        Menupage.Showfadeobj();
        Invoke("Disablenow", 1f);
    }

    void Disablenow()
    {
        gameObject.SetActive(false);
    }
}
