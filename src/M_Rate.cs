/*
 * Handles the rate button by asking M_OpenUrl to open the Google Play listing, preferring the
 * store app.
 */
using UnityEngine;

public class M_Rate : MonoBehaviour
{
	public static M_Rate II;

	public void ClickRateButton ()
	{
		M_OpenUrl.I.OpenApp (appName.gooleplay);
	}


	public static M_Rate I {
		get {
			if (II == null)
				II = GameObject.Find ("M_Rate").GetComponent<M_Rate> ();
			return II;
		}
	}
}
