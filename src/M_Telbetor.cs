/*
 * Runs the loading stage. It requests a promo unless ads were removed, initializes ads and waits
 * for callbacks carrying string arguments. LoadingSkip starts the game and shows the banner. A
 * failed load, a close, a GDPR callback while offline, running in the macOS editor, or a 3-second
 * check that finds no loaded interstitial while SelectedSN00 is 10 all reach LoadingSkip.
 */
using UnityEngine;
using UnityEngine.UI;


public class M_Telbetor : MonoBehaviour {

	private bool isInterstitielDidLoad = false;
	private bool isLoadingSkip = false;
	public void Awake () 
	{	
		if(!M_Heyzap.I.IsRemoveAds())
		{
			TelbetorPromo.RequestTelbetorPromo();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		M_Heyzap.I.Initialize();

		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			LoadingSkip();
		}


		Invoke("LoadingSkipControl" , 3);
	}

	public void OpenTelbetorGdprWindow()
	{
	}

	#region Callbacks
	
	public void interstitielDidLoad(string s) 
	{
		if(s == "true")
		{

		}	
		else if (s == "false")
		{

		}
		Debug.Log("kDebug interstitielDidLoad " + s);
		// Once this flag is set, the 3-second check no longer skips, so the game waits for the
		// close or failure callback.
		isInterstitielDidLoad = true;
	}
	
	public void interstitielDidFailToLoad(string s) 
	{
		if(s == string.Empty)
		{

		}
		
		
		Debug.Log("kDebug interstitielDidFailToLoad " + s);
		LoadingSkip();
	}
	
	public void interstitielDidClose(string s) 
	{
		if(s == "true")
		{

		}	
		else if (s == "false")
		{

		}
		Debug.Log("kDebug interstitielDidClose " + s);
		LoadingSkip();
	}


	public void isGdpr(string s) 
	{
		if(s == "true")
		{

		}	
		else if (s == "false")
		{

		}
		Debug.Log("kDebug isGdpr " + s);
		M_Heyzap.I.SetGdprConsent();

		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			LoadingSkip();
		}

	}
	#endregion



	void LoadingSkip()
	{
		// Several paths can call this method, and the flag makes the game start and the banner
		// show only once.
		if(!isLoadingSkip)
		{
			isLoadingSkip = true;
			M_Game.I.StartDelayed();
			M_Heyzap.I.BannerShow();
		}
	}

	void LoadingSkipControl()
	{
		if(!isInterstitielDidLoad && M_Menu.SelectedSN00 == 10)
		{
			LoadingSkip();
		}
	}
	
}
