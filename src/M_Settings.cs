/*
 * Handles the settings screen: it saves vibration and control direction in PlayerPrefs and shows
 * each on an indicator. Opening the screen also hides the GDPR button, syncs the direction image
 * and switches M_Menu to scene 14.
 */
using UnityEngine;
using UnityEngine.UI;

public class M_Settings : MonoBehaviour
{
	public GameObject buttonGDPRWindowOpen;
	public GameObject vibroBlackLine;
	public Image ReverseGameImage;

	public static M_Settings II;

	public void ClickSettingButton ()
	{

		buttonGDPRWindowOpen.SetActive (false);
		ReverseGameImage.transform.localScale = new Vector3 (ControlDirection, 1, 1);
		M_Menu.I.ChooseSceneMultiple (14);
	
	}

	public void ClickSettingBackButton ()
	{
		M_Menu.I.GoToBackScene ();
	}

	public void ClickFacebookLikeButton ()
	{
		M_OpenUrl.I.OpenApp (appName.facebook);
	}

	public bool VibroOnOff {
		get {
			return (PlayerPrefs.GetInt ("VibroOnOff", 1) == 1) ? true : false;
		}
		set {
		
			PlayerPrefs.SetInt ("VibroOnOff", value ? 1 : 0);
			// The black line is visible only while vibration is off.
			vibroBlackLine.SetActive (!value);
		}
	}

	public int ControlDirection {
		get {
			return (PlayerPrefs.GetInt ("ControlDirection", 1));
		}
		set {
			PlayerPrefs.SetInt ("ControlDirection", value);
		
		}
	}

	public void VibroToggle ()
	{
		VibroOnOff = !VibroOnOff;
	}

	public void ControlDirectionToggle ()
	{
		// From the default of 1, each toggle flips between 1 and -1. This mirrors the image
		// horizontally and passes the new value to M_Game so play picks it up right away.
		ControlDirection = ControlDirection * -1;

		ReverseGameImage.transform.localScale = new Vector3 (ControlDirection, 1, 1);

		M_Game.I.controlDirection = ControlDirection;


	}

	void Awake ()
	{
		// Assigning the value to itself runs the setter, so the indicator matches the stored value
		// at start.
		VibroOnOff = VibroOnOff;	
	}

	public static M_Settings I {
		get {
			if (II == null)
				II = GameObject.Find ("M_Settings").GetComponent<M_Settings> ();
			return II;
		}
	}
}
