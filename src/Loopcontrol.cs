/*
 * Lays track pieces end to end along the z axis and picks a new random bend for the world each
 * time a piece is added. Start shows one random piece from the active theme at the origin. Each
 * Addtracknow call moves to the next piece, wrapping back to index 0, and places it 2000 units
 * further along z. Update keeps calling UIcontrol.ChangeWorldCurve until the rounded x of the
 * sample material's _QOffset equals the chosen bend.
 */
using UnityEngine;

public class Loopcontrol : MonoBehaviour
{
    public Trackpiece[] Alltracks;
    public static Loopcontrol Obj;
    public int Currenttracknumber;
    public int Addeddistance = 2000;
    private Vector3 Trackpos;
	

	/// <summary>
	/// These are the candidate bends. x is scaled by 2.5 and rounded to a whole target, while y is
	/// used as it stands; for example, 1.15 gives 2.875, which rounds to 3, and -1.1 gives -2.75,
	/// which rounds to -3.
	/// </summary>
	private Vector2[] curvesList = new Vector2[]{ new Vector2(1f,1f), 
		new Vector2(0.8f, 0.9f),
		new Vector2(1.5f, 1.2f),
		new Vector2(1.15f, 1f),
		new Vector2(-1f, -1f),
		new Vector2(1f, 0.2f),
		new Vector2(1.2f, 1.2f),
		new Vector2(-1.1f, 1f),
		new Vector2(-1f, 1f),
		new Vector2(1.15f, 1f),
		new Vector2(-1.15f, 0.5f),
		new Vector2(1f, -1f),
		new Vector2(-1f, -1f),
		new Vector2(1.05f, -0.2f),
		new Vector2(1f, -1.8f),
		new Vector2(1.5f, -1.2f),
		new Vector2(0f, 1.8f)
        };
	private int randomCurve;
	public bool changeCurve;

    // Use this for initialization
    void Start()
    {
        Alltracks = ThemeManager._instance.activeThemePieces.ToArray();
        Obj = this;
        Currenttracknumber = Random.Range(0, Alltracks.Length);
        Alltracks[Currenttracknumber].gameObject.SetActive(true);
        Alltracks[Currenttracknumber].transform.position = Vector3.zero;
        Trackpos = Alltracks[Currenttracknumber].transform.position;
    }

    public void Addtracknow()
    {
        if (Currenttracknumber < Alltracks.Length - 1)
        {
            Currenttracknumber++;
        }
        else
        {
            Currenttracknumber = 0;
        }
		// Any integer modulo 1 is 0, so a new bend is chosen on every call.
		if( Currenttracknumber % 1 == 0)
		{
			changeCurve = true;
			int randomIndex = Random.Range(0, curvesList.Length);
			randomCurve = Mathf.RoundToInt(curvesList[randomIndex].x * 2.5f);

			UIcontrol.Obj.targetVector = new Vector4(randomCurve, curvesList[randomIndex].y, 0, 0);
		}

        Trackpos.z += Addeddistance;
        Trackpos.y = 0;
        Alltracks[Currenttracknumber].gameObject.SetActive(true);
        Alltracks[Currenttracknumber].transform.position = Trackpos;
        Alltracks[Currenttracknumber].GetComponent<Trackpiece>().Triggerobj.SetActive(true);
    }

	void Update()
	{
		if (changeCurve) {
			UIcontrol.Obj.ChangeWorldCurve (true);
			if (Mathf.Round (UIcontrol.Obj.sampleMat.GetVector ("_QOffset").x) == randomCurve) {
				changeCurve = false;
			}
		}
	}
}
