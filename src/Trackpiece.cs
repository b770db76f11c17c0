/*
 * Track segment holding the trigger object that Loopcontrol turns back on when it places the
 * piece.
 */
using UnityEngine;

public class Trackpiece : MonoBehaviour
{
    public GameObject Triggerobj;
}
