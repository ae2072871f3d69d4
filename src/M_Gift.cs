/*
 * Decides from a persisted game-over count when the free and ad-rewarded diamond gifts are
 * offered, and plays a reward scene that spawns diamond objects, scatters them, pulls them to a
 * target and credits the diamonds to the total. Game-over handling in M_Heyzap increments
 * giftGameOverCount and calls the two Is...Active checks. Both the rewarded-video completion and
 * the free gift button start GoToGiftAnimationScene, which ends by switching to scene 9 and
 * refreshing the game-over menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class M_Gift : MonoBehaviour {

	public Text[] rewardedDiamondCountTexts;
	public GameObject diamondRewardPS;
	public GameObject diamondPrefab;
	public Transform diamondTargetPos;
	public Transform diamondParent;

	public static M_Gift II = null;

	public int firstfreeGiftCount = 3;
	public int freeGiftMod = 15;
	public int rewardedGiftMod = 2;

	public int giftGameOverCount
	{
		// Kept in PlayerPrefs, so the count survives restarts; the setter writes on every change.
		get{return PlayerPrefs.GetInt("giftGameOverCount",0);}
		set{PlayerPrefs.SetInt("giftGameOverCount",value);}
	}

	public int freeGiftClickCount
	{
		get{return PlayerPrefs.GetInt("freeGiftClickCount",0);}
		set{PlayerPrefs.SetInt("freeGiftClickCount",value);}
	}

	public int rewardedGiftDiamondCount
	{
		get
		{
			// A fifth of the cheapest ball price, truncated: a price of 245 gives 49.
			return (int) (M_Shop.I.minBallPrice * 0.2f);
		}
	}

	public int freeGiftDiamondCount
	{
		get
		{
			int freeGiftDiamond = 0;

			// The amount shrinks with each use: 100 for the first click, 80, 60, then 40 for every
			// later click.
			if(freeGiftClickCount == 0)
			{
				freeGiftDiamond = 100;
			}
			else if(freeGiftClickCount == 1)
			{
				freeGiftDiamond = 80;
			}
			else if(freeGiftClickCount == 2)
			{
				freeGiftDiamond = 60;
			}
			else
			{
				freeGiftDiamond = 40;
			}

			
			return freeGiftDiamond;
		}
	}

	public bool IsFreeGiftButtonActive()
	{
		bool isFreeGiftActive = false;
		// With the default values 3 and 15, the gift shows at game-over counts 3, 12, 27, 42 and
		// so on.
		if(giftGameOverCount == firstfreeGiftCount)
		{
			isFreeGiftActive = true;
			
		}
		else if((giftGameOverCount+ firstfreeGiftCount) % freeGiftMod == 0)
		{
			isFreeGiftActive = true;
		}
		return isFreeGiftActive;
	}

	public bool IsRewardedGiftActive()
	{
		// This check also starts a fetch when no ad is loaded, so a later game over can still
		// offer the gift.
		if(!M_Heyzap.I.HZIncentivizedAdIsAvailable())
		{
			return false;
		}

		bool isRewardedGiftActive = false;
		// With the default value 2, the gift is offered on every even game-over count.
		if(giftGameOverCount % rewardedGiftMod == 0)
		{
			isRewardedGiftActive = true;
		}
		return isRewardedGiftActive;
	}

	public void CompleteVideoGameOverScreenRewardedGift()
	{
		M_Heyzap.I.isRewardedGiftActive = false;

		StartCoroutine(GoToGiftAnimationScene(rewardedGiftDiamondCount));
		
	}

	public void FreeGiftButtonClick()
	{

		M_Heyzap.I.isFreeGiftActive = false;

		// The amount is read before the increment below, so the first click awards 100.
		StartCoroutine(GoToGiftAnimationScene(freeGiftDiamondCount));
		

		freeGiftClickCount ++;
	}

	IEnumerator GoToGiftAnimationScene(int diamondCount)
	{
		// Switches to scene 3 and waits a quarter second before anything is spawned there.
		M_Menu.I.ChooseScene(3,-1,-1,-1,-1);
		yield return new WaitForSeconds(0.25f);
		GameObject[] diamondArray;
		// No more than 20 diamond objects are spawned, whatever the amount.
		int diamondMax = Mathf.Clamp(diamondCount,0,20);

		diamondArray = new GameObject[diamondMax];
		for(int i = 0; i < diamondMax; i ++)
		{
			diamondArray[i] = GameObject.Instantiate(diamondPrefab,diamondParent);
			diamondArray[i].transform.localScale = new Vector3(8f,8f,8f);
			diamondArray[i].transform.localEulerAngles = Random.rotation.eulerAngles;
			diamondArray[i].transform.position = diamondTargetPos.position;

			// Only the first diamond is visible at first; it shakes and grows from scale 1 to 8,
			// and the others stay hidden until the burst.
			if(i == 0)
			{
				diamondArray[i].transform.localEulerAngles = new Vector3(30,10,50);
				diamondArray[i].transform.localScale = new Vector3(1f,1f,1f);
				iTween.ShakeRotation(diamondArray[i] , iTween.Hash("amount",new Vector3(10f,10f,10f),"time",0.75f));
				iTween.ScaleTo(diamondArray[i] , iTween.Hash("scale",new Vector3(8f,8f,8f),"time",0.75f));
			}
			else
			{ 
				diamondArray[i].SetActive(false);
			}
			

		
		}

		yield return new WaitForSeconds(0.75f);

		M_Audio.I.PlayOneShot(AudioEventName.ShopItemUnlock);

		GameObject ps = GameObject.Instantiate(diamondRewardPS);
		ps.GetComponentInChildren<TextMesh>().text = "+" + diamondCount;
		ps.transform.localPosition = diamondTargetPos.position;
		ps.transform.localScale = diamondTargetPos.localScale;
		Destroy(ps,1.5f);

		iTween.ScaleTo(ps.transform.GetChild(0).gameObject,iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.5f,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(ps.transform.GetChild(0).gameObject,iTween.Hash("scale",new Vector3(0.0f,0.0f,0.0f),"time",0.25f,"delay",1.25,"easetype",iTween.EaseType.spring));

		// In the burst, every diamond appears, shrinks to scale 1 and springs to a random point up
		// to 2 units from the target on each axis.
		for(int i = 0; i < diamondMax; i ++)
		{
			diamondArray[i].SetActive(true);
			iTween.ScaleTo(diamondArray[i] , iTween.Hash("scale",new Vector3(1f,1f,1f),"time",0.25f));
			iTween.MoveTo(diamondArray[i] , iTween.Hash("position",diamondTargetPos.position + new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f))*2f,"time",0.25f,"easetype",iTween.EaseType.spring));
		}

		yield return new WaitForSeconds(0.25f);

		int addedDiamond = 0;
		for(int i = 0; i < diamondMax; i ++)
		{
			iTween.MoveTo(diamondArray[i] , iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.spring));
			iTween.RotateTo(diamondArray[i] , iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5f,"islocal",true,"easetype",iTween.EaseType.spring));
			Destroy(diamondArray[i],0.5f);

			int diamondShare = diamondCount/diamondMax;
			addedDiamond += diamondShare;
			M_Score.I.TotalDiamond += diamondShare;

			yield return new WaitForSeconds(0.025f);
		}
		M_Score.I.TotalDiamond += diamondCount-addedDiamond;
		yield return new WaitForSeconds(0.4f);
		

		// Returns to scene 9 and redraws the game-over menu with the gift flags cleared earlier.
		M_Menu.I.ChooseScene(9,-1,-1,-1,-1);
		M_Heyzap.I.GameOverMenuRefresh();
	}

	public static M_Gift I
	{
		get
		{
			if(II == null)
			{
				II = GameObject.Find("M_Gift").GetComponent<M_Gift>();
			}
			return II;
		}
	}
}
