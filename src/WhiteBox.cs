/*
 * Punches this object's position by −2 on z over 0.5 seconds.
 */
using UnityEngine;

public class WhiteBox : MonoBehaviour
{
    public void WhiteBoxArcShake()
    {
        iTween.PunchPosition(gameObject, iTween.Hash("amount", new Vector3(0, 0, -2), "time", 0.5f));
    }
}
