/*
 * Store popup with the same open and close flow as the settings popup: one animator trigger on
 * open, then "Setout" on close, with the object turned off one second later.
 */
using UnityEngine;

public class Storepage : MonoBehaviour
{
    public static Storepage Obj;
    public Animator Setanim;
    public static bool IsMute;

    // Use this for initialization
    void Awake()
    {
        Obj = this;
        gameObject.SetActive(false);
    }

    void Start()
    {

    }

    //Settings sets
    public void Storeup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
    }

    public void StoreDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
    }

    public void Showupgradenow()
    {
        StoreDown();
        // Upgradeup runs half a second into the store's close.
        Upgradepage.Obj.Invoke("Upgradeup", 0.5f);
    }

    public void Closepopup()
    {
        Menupage.Showfadeobj();
        Invoke("Disablenow", 1f);
    }
	
	void Disablenow () {
        gameObject.SetActive(false);
    }
}
