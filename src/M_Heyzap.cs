using UnityEngine;
using Heyzap;
using UnityEngine.UI;

public class M_Heyzap : MonoBehaviour {

	public static M_Heyzap II = null;

	private string rewardedVideoTag = string.Empty;

	public GameObject[] gameOverMenuArray;
	public bool isFreeGiftActive;
	public bool isRewardedGiftActive;

	public Transform telbetorSquarePos;
	
	public float gameTimeCounter;

	public Text debugAdsTimerText;
	public Text debugAdsTimerText2;

	public void Initialize()
	{
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);


		HZIncentivizedAd.AdDisplayListener listenerIncentivized = delegate(string adState, string adTag){
			if (adState.Equals ("incentivized_result_complete")) {
				if(rewardedVideoTag == "ShopRewardedShow")
				{
					M_Shop.I.RewardedVideoComplete();
				}
				else if (rewardedVideoTag == "GameOverRewardedShow")
				{
					M_Game.I.isContinueRewardedVideoWatched = true;
					gameTimeCounter = 0;
					M_Game.I.ContinueGame();
				}
				else if(rewardedVideoTag == "GameOverGiftRewarded")
				{
					M_Gift.I.CompleteVideoGameOverScreenRewardedGift();
				}
				// The user watched the entire video and should be given a reward.
				
			}
			if (adState.Equals ("incentivized_result_incomplete")) {
				// The user did not watch the entire video and should not be given a reward.
			}
		
		};
		HZIncentivizedAd.SetDisplayListener (listenerIncentivized);


		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag){
			if (adState.Equals("show")) {
				// Sent when an ad is shown. Use this event to pause your game.
				AudioListener.volume = 0.0f;
			}
			if (adState.Equals("hide")) {
				// Sent when an ad is hidden. Use this event to unpause your game.
				AudioListener.volume = 1.0f;

			}
			if (adState.Equals("click")) {
				// Sent when an ad is clicked.
			}
			if (adState.Equals ("failed")) {
				// Sent when an ad fails to load.
				AudioListener.volume = 1.0f;
			}
			if (adState.Equals ("available")) {
				// Sent when an ad is available to show.
			}
			if (adState.Equals ("fetch_failed")) {
				// Sent when an ad fails to load.
				AudioListener.volume = 1.0f;
			}
			if (adState.Equals ("audio_starting")) {
				// Sent right before audio outputted by the ad is started. Use this event to mute any audio your application is producing.
			}
			if (adState.Equals ("audio_finished")) {
				// Sent right after audio outputted by the ad is completed or terminated. Use this event to unmute any audio your application is producing.
			}
		};

		HZInterstitialAd.SetDisplayListener(listener);
	}

	public void ShowMediationTestSuite()
	{
		#if UNITY_ANDROID
		HeyzapAds.ShowMediationTestSuite();
		#endif
	}

	public void SetGdprConsent()
	{
		HeyzapAds.SetGdprConsent(true);
	}

	public void BannerShow()
	{
		if(IsRemoveAds())
		{
			return;
		}

		HZBannerShowOptions showOptions = new HZBannerShowOptions ();
		// String. Set the position of the banner to be shown.
		// Valid values: bottom, top

		showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;


		HZBannerAd.ShowWithOptions (showOptions);
	}

	public bool HZIncentivizedAdIsAvailable()
	{
		if(!HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.Fetch();
		}
		return HZIncentivizedAd.IsAvailable();
	}

	public void GameOverRewardedShow()
	{
		if(HZIncentivizedAd.IsAvailable())
		{
			rewardedVideoTag = "GameOverRewardedShow";
			HZIncentivizedAd.Show ();
		}
	}

	public void ShopRewardedShow()
	{
		if(HZIncentivizedAd.IsAvailable())
		{
			rewardedVideoTag = "ShopRewardedShow";
			HZIncentivizedAd.Show ();
		}
	}

	public void GameOverGiftRewarded()
	{
		if(HZIncentivizedAd.IsAvailable())
		{
			rewardedVideoTag = "GameOverGiftRewarded";
			HZIncentivizedAd.Show ();
		}
	}

	public void GameOverInterstitialShow()
	{
		if(!IsRemoveAds() && HZInterstitialAd.IsAvailable() && gameTimeCounter > 30 && !M_Game.I.isContinueRewardedVideoWatched)
		{
			gameTimeCounter = 0;
			HZInterstitialAd.Show();
		}

		if(M_Game.I.isContinueRewardedVideoWatched)
		{
			M_Game.I.isContinueRewardedVideoWatched = false;
		}

		M_Gift.I.giftGameOverCount++;
		isFreeGiftActive = M_Gift.I.IsFreeGiftButtonActive();
		isRewardedGiftActive = M_Gift.I.IsRewardedGiftActive();

		GameOverMenuRefresh();
	}

	public bool LevelUpInterstitialShow()
	{
		bool isAdsAvailable = false;

		if(!IsRemoveAds() && HZInterstitialAd.IsAvailable() && gameTimeCounter > 30)
		{
			gameTimeCounter = 0;
			HZInterstitialAd.Show();
			isAdsAvailable = true;
		}

		return isAdsAvailable;
	}

	public void GameOverMenuRefresh()
	{
		M_Gift.I.rewardedDiamondCountTexts[0].text = "+" + M_Gift.I.rewardedGiftDiamondCount;
		M_Gift.I.rewardedDiamondCountTexts[1].text = "+" + M_Gift.I.rewardedGiftDiamondCount;

		if(isFreeGiftActive && isRewardedGiftActive)
		{
			iTween.MoveTo(Camera.main.gameObject , iTween.Hash("position",new Vector3(0,20.5f,-1),"time",0.5f));
			gameOverMenuArray[0].SetActive(false);
			gameOverMenuArray[1].SetActive(false);
			gameOverMenuArray[2].SetActive(true);
		}
		else if(isFreeGiftActive && !isRewardedGiftActive)
		{
			iTween.MoveTo(Camera.main.gameObject , iTween.Hash("position",new Vector3(0,30f,-24.5f),"time",0.5f));
			gameOverMenuArray[0].SetActive(false);
			gameOverMenuArray[1].SetActive(true);
			gameOverMenuArray[2].SetActive(false);
		}
		else if(!isFreeGiftActive && isRewardedGiftActive)
		{
			iTween.MoveTo(Camera.main.gameObject , iTween.Hash("position",new Vector3(0,30f,-24.5f),"time",0.5f));
			gameOverMenuArray[0].SetActive(true);
			gameOverMenuArray[1].SetActive(false);
			gameOverMenuArray[2].SetActive(false);
		}
		else if(!isFreeGiftActive && !isRewardedGiftActive)
		{
			iTween.MoveTo(Camera.main.gameObject , iTween.Hash("position",new Vector3(0,16.6f,-28.5f),"time",0.5f));
			gameOverMenuArray[0].SetActive(false);
			gameOverMenuArray[1].SetActive(false);
			gameOverMenuArray[2].SetActive(false);
		}
	}

	#region Monobehavior

	void Start()
	{
		debugAdsTimerText.text = "Intersititial Timer: \n " + gameTimeCounter.ToString();
	}

	void Update()
	{	
		if(M_Menu.SelectedSN00 == 7 || M_Menu.SelectedSN00 == 11 || M_Menu.SelectedSN00 == 5 )
		{
			gameTimeCounter += Time.deltaTime;
		}
	}
	#endregion

	#region IAP
	public void RemoveAdsPurchased(bool NotRemove = true) {
		if (NotRemove) {
			PlayerPrefs.SetInt ("RemoveAdsPurchased", 1);
			DestroyBanner ();
		} else {
			PlayerPrefs.DeleteKey ("RemoveAdsPurchased");
		}
	}
	#endregion



	public void DestroyBanner()
	{
		// to destroy all banners
		
		HZBannerAd.Destroy(); // all banners
	}

	public bool IsRemoveAds()
	{
		if(PlayerPrefs.HasKey("RemoveAdsPurchased"))
		{
			return true;
		}
		return false;
	}

	public static M_Heyzap I
	{
		get
		{
			if(II == null)
			{
				II = GameObject.Find("M_Heyzap").GetComponent<M_Heyzap>();
			}
			return II;
		}
	}

}
