/*
 * One character tile in the shop. OnEnable derives the tile's character index and price, then
 * draws its price badge, day progress, lock state, selection ring and snapshot. A click runs a
 * coroutine that, depending on the price type, unlocks the character and then selects it.
 * Unlocking may spend diamonds, open a social app, or require the day count to be reached.
 * Selecting writes M_Shop.selectedCharacterIndex, clears the ring on other active tiles, shows
 * this tile's ring and destroys the current Character object. Lock state lives in PlayerPrefs,
 * keyed per character index.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Text dayText;
    public Text dayDescriptionText;
    public RawImage shopItemRawImage;
    public Text priceText;
    public GameObject[] priceTypeCont;
    public GameObject lockedCont;
    public GameObject unlockedCont;
    public GameObject selectedCircleImage;
    /// <summary>
    /// Set only in OnEnable, and only for day items. Clicks and ShopAlertCont read the value
    /// computed at the last OnEnable.
    /// </summary>
    public bool isDayCompleted;

    /// <summary>
    /// The key is "isCharacterLocked" followed by the index, for example "isCharacterLocked3". It
    /// is stored as 1 or 0, and a missing key reads 1, so every character starts locked.
    /// </summary>
    public bool isCharacterLocked
    {
        get
        { if (PlayerPrefs.GetInt("isCharacterLocked" + characterIndex, 1) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("isCharacterLocked" + characterIndex, 1);
            }
            else
            {
                PlayerPrefs.SetInt("isCharacterLocked" + characterIndex, 0);
            }
            
        }
    }

    /// <summary>
    /// Replaced by M_Shop.minBallPrice in every OnEnable, so any value set here or in the Inspector
    /// does not last.
    /// </summary>
    public int price = 200;
    public int unlockDays;

    [SerializeField]
    public enum PriceType : int
    {
        /// <summary>
        /// Enum order does not match the priceTypeCont slots; the mapping is set in the switch in
        /// OnEnable.
        /// </summary>
        facebook, instagram, diamond, day
    }

    public PriceType priceType;
    public int characterIndex;

    public void OnEnable()
    {
        price = M_Shop.I.minBallPrice;
        // Under a parent named "Content", the index is the tile's sibling position. Reordering
        // tiles therefore changes which snapshot and which saved lock key the tile uses. Otherwise
        // the serialized value is kept.
        if (transform.parent.name == "Content")
        {
            characterIndex = transform.GetSiblingIndex();
        }

        // Character 0 is re-unlocked on every enable, so the default character can never stay
        // locked.
        if (characterIndex == 0)
        {
            isCharacterLocked = false;
        }

        if (characterIndex == M_Shop.I.selectedCharacterIndex)
        {
            selectedCircleImage.SetActive(true);
        }
        else
        {
            selectedCircleImage.SetActive(false);
        }

        priceText.text = price.ToString();
        // All badges are hidden first, then exactly one is shown. The badge array needs at least 4
        // entries: instagram 0, facebook 1, diamond 2, day 3.
        foreach (GameObject g in priceTypeCont)
        {
            g.SetActive(false);
        }
        switch (priceType)
        {
            case PriceType.diamond:
                priceTypeCont[2].SetActive(true);
                break;
            case PriceType.instagram:
                priceTypeCont[0].SetActive(true);
                break;
            case PriceType.facebook:
                priceTypeCont[1].SetActive(true);
                break;
            case PriceType.day:
                priceTypeCont[3].SetActive(true);
                dayText.text = unlockDays + " days";
                // For example, with unlockDays 7 and 3 days passed, the tile shows "3/7" and
                // isDayCompleted is false. At 7 or more days passed, it shows "Completed!".
                if (unlockDays <= M_Date.GetDaysPassed())
                {
                    dayDescriptionText.text = "Completed!";
                    isDayCompleted = true;
                }
                else
                {
                    dayDescriptionText.text = M_Date.GetDaysPassed() + "/" + unlockDays;
                    isDayCompleted = false;
                }

                break;
            default:
                break;
        }

        if (isCharacterLocked == true)
        {
            lockedCont.SetActive(true);
            unlockedCont.SetActive(false);
        }
        else
        {
            lockedCont.SetActive(false);
            unlockedCont.SetActive(true);
        }
        // M_Shop's snapshot coroutine calls this method again on listed items once every snapshot
        // exists, so the image is refreshed then.
        shopItemRawImage.texture = M_Shop.I.characterTextures[characterIndex];
    }

    #region Buttons
    public void ShopItemClick()
    {
        StartCoroutine(ShopItemClickIE());
    }

    /// <summary>
    /// Runs as a coroutine so the social unlocks and the not-enough feedback can wait across
    /// frames.
    /// </summary>
    IEnumerator ShopItemClickIE()
    {
        switch (priceType)
        {
            case PriceType.diamond:
                if (isCharacterLocked)
                {
                    // Uses the price set in OnEnable. For example, with price 200 and 250
                    // diamonds, the total drops to 50 and the character is unlocked and selected.
                    if (price <= M_Score.I.TotalDiamond)
                    {
                        M_Score.I.TotalDiamond -= price;
                        isCharacterLocked = false;
                        AddPaarticleEffect();
                        lockedCont.SetActive(false);
                        unlockedCont.SetActive(true);
                        M_Shop.I.selectedCharacterIndex = characterIndex;
                        // Every active tile showing its ring is cleared before this tile's ring is
                        // shown, so only one ring stays visible.
                        FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                        selectedCircleImage.SetActive(true);
                        // The current Character object is destroyed after each selection so the
                        // previous character leaves the scene.
                        if (Character.I.gameObject != null)
                        {
                            Destroy(Character.I.gameObject);
                        }
                    }
                    else
                    {
                        // Running iTweens on the counter and video button are destroyed first, so
                        // the new punch does not stack on an older one.
                        GetComponent<Animator>().Play("DiamondIsNotEnough");
                        foreach (iTween i in M_Shop.I.totalDiamondText_04.GetComponents<iTween>())
                        {
                            Destroy(i);
                        }
                        foreach (iTween i in M_Shop.I.buttonScene_04_RewardedVideo.GetComponents<iTween>())
                        {
                            Destroy(i);
                        }
                        // Destroy is deferred to the end of the frame, so the wait lets the old
                        // tweens go before scale and rotation are reset to their rest values.
                        yield return new WaitForEndOfFrame();
                        M_Shop.I.totalDiamondText_04.transform.localScale = new Vector3(1, 1, 1);
                        M_Shop.I.buttonScene_04_RewardedVideo.transform.localScale = new Vector3(1, 1, 1);
                        M_Shop.I.buttonScene_04_RewardedVideo.transform.localEulerAngles = new Vector3(0, 0, 0);
                        iTween.PunchScale(M_Shop.I.totalDiamondText_04.gameObject, iTween.Hash("amount", new Vector3(1.05f, 1.05f, 1.05f), "time", 0.5f));
                        // The video button is punched only when it is interactable, that is, when
                        // an ad was available.
                        if (M_Shop.I.buttonScene_04_RewardedVideo.interactable)
                        {
                            iTween.PunchScale(M_Shop.I.buttonScene_04_RewardedVideo.gameObject, iTween.Hash("amount", new Vector3(1.05f, 1.05f, 1.05f), "time", 0.5f));
                            iTween.PunchRotation(M_Shop.I.buttonScene_04_RewardedVideo.gameObject, iTween.Hash("amount", new Vector3(10, 10, 10), "time", 0.5f));
                        }
                    }
                }
                else
                {
                    // Already unlocked: selecting costs nothing.
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                break;
            case PriceType.instagram:
                if (isCharacterLocked)
                {
                    // The app is opened first; after a 0.25 second wait the tile is unlocked,
                    // plays its effect and is selected.
                    M_OpenUrl.I.OpenApp(appName.instagram);
                    yield return new WaitForSeconds(0.25f);
                    isCharacterLocked = false;
                    AddPaarticleEffect();
                    lockedCont.SetActive(false);
                    unlockedCont.SetActive(true);
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                else
                {
                    // Already unlocked: the containers are set again and the tile is selected with
                    // no app opened.
                    lockedCont.SetActive(false);
                    unlockedCont.SetActive(true);
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                break;
            case PriceType.facebook:
                if (isCharacterLocked)
                {
                    M_OpenUrl.I.OpenApp(appName.facebook);
                    yield return new WaitForSeconds(0.25f);
                    isCharacterLocked = false;
                    AddPaarticleEffect();
                    lockedCont.SetActive(false);
                    unlockedCont.SetActive(true);
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                else
                {
                    lockedCont.SetActive(false);
                    unlockedCont.SetActive(true);
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                break;
            case PriceType.day:
                if (isCharacterLocked)
                {
                    // A locked day item whose days are not yet reached ignores the click.
                    if (isDayCompleted)
                    {
                        isCharacterLocked = false;
                        AddPaarticleEffect();
                        lockedCont.SetActive(false);
                        unlockedCont.SetActive(true);
                        M_Shop.I.selectedCharacterIndex = characterIndex;
                        FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                        selectedCircleImage.SetActive(true);
                        if (Character.I.gameObject != null)
                        {
                            Destroy(Character.I.gameObject);
                        }
                    }
                }
                else
                {
                    lockedCont.SetActive(false);
                    unlockedCont.SetActive(true);
                    M_Shop.I.selectedCharacterIndex = characterIndex;
                    FindObjectsOfType<ShopItem>().Where(qq => qq.selectedCircleImage.activeSelf == true).ToList().ForEach(qq => { qq.selectedCircleImage.SetActive(false); });
                    selectedCircleImage.SetActive(true);
                    if (Character.I.gameObject != null)
                    {
                        Destroy(Character.I.gameObject);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Spawns the shared unlock particle system at the tile's position and plays the unlock sound.
    /// The spawned instance is not destroyed here.
    /// </summary>
    void AddPaarticleEffect()
    {
        ParticleSystem ps = Instantiate(M_Shop.I.shopUnlockPS);
        ps.transform.position = transform.position;
        M_Audio.I.PlayOneShot(AudioEventName.ShopItemUnlock);
    }
    #endregion
}
