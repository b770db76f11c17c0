/*
 * Shows a one-time profile screen that saves a chosen picture index and a player name in
 * PlayerPrefs, under keys defined on Upgradepage, and keeps itself hidden once a name is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profilepage : MonoBehaviour
{
    public InputField _Inputfieldref;
    public Text Validationtext;

    // Use this for initialization
    void Awake()
    {
        gameObject.SetActive(false);
        Validationtext.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (PlayerPrefs.HasKey(Upgradepage.Username))
        {
            gameObject.SetActive(false);
        }
    }

    public void Selecteduserpic(int indexvalue)
    {
        PlayerPrefs.SetInt(Upgradepage.Selecteduserpicindex, indexvalue);
    }

    public void Continuebuttonclicked()
    {
        // Length counts every character, so at least four are needed; shorter input leaves the
        // page open and shows the validation text.
        if (_Inputfieldref.text.Length > 3)
        {
            PlayerPrefs.SetString(Upgradepage.Username, _Inputfieldref.text);
            gameObject.SetActive(false);
        }
        else
        {
            Validationtext.gameObject.SetActive(true);
            Debug.Log("Name should contain more than 3 letters");
        }
    }
}
