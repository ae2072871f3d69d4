using UnityEngine;
using System.Collections;

public class M_OpenUrl : MonoBehaviour
{
	/// <summary>
	/// Holds the probe request of the latest OpenAppIE call; it is read only after the coroutine
	/// resumes from its yield.
	/// </summary>
	private WWW w;
	public static M_OpenUrl II;

	private string fbID = "YOUR_FACEBOOK_PAGE_ID";
	private string instagramUserName = "telbetor";
	private string bundleID = "com.telbetor.breakthehoops";
	
	public void OpenApp (appName an)
	{
		StartCoroutine (OpenAppIE (an));
	}

	public IEnumerator OpenAppIE (appName an)
	{

		switch (an) {
		case appName.facebook:
			w = new WWW ("fb://page/" + fbID);
			break;
		case appName.instagram:
			w = new WWW ("instagram://user?username=" + instagramUserName);
			break;
		case appName.gooleplay:
			w = new WWW ("market://details?id=" + bundleID);
			break;
		default:
			break;
		}


		yield return w;

		if (string.IsNullOrEmpty (w.error)) {
			switch (an) {
			case appName.facebook:
				Application.OpenURL ("fb://page/" + fbID);
				break;
			case appName.instagram:
				Application.OpenURL ("instagram://user?username=" + instagramUserName);
				break;
			case appName.gooleplay:
				Application.OpenURL ("market://details?id=" + bundleID);
				break;
			default:
				break;
			}
		
		} else {
			switch (an) {
			case appName.facebook:
				Application.OpenURL ("https://www.facebook.com/" + fbID);
				break;
			case appName.instagram:
				Application.OpenURL ("https://www.instagram.com/" + instagramUserName);
				break;
			case appName.gooleplay:
				Application.OpenURL ("https://play.google.com/store/apps/details?id=" + bundleID);
				break;
			default:
				break;
			}
		}
	}


	/// <summary>
	/// Finds the scene object named M_OpenUrl on first access and caches it in II for later calls.
	/// </summary>
	public static M_OpenUrl I {
		get {
			if (II == null)
				II = GameObject.Find ("M_OpenUrl").GetComponent<M_OpenUrl> ();
			return II;
		}
	}
}
