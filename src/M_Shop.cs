using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class M_Shop : MonoBehaviour
{
    public List<ShopItem> shopItems;
    public int minBallPrice = 200;
    public ParticleSystem shopUnlockPS;
    public Text totalDiamondText_04;
    public Button buttonScene_04_RewardedVideo;
    public Camera childCamera;
    public Texture2D[] characterTextures;
    private Vector3 cameraFirstPos;

    /// <summary>
    /// Persisted in PlayerPrefs under "selectedCharacterIndex". It reads 0 when nothing is saved,
    /// so a fresh install starts on the first character.
    /// </summary>
    public int selectedCharacterIndex
    {
        get
        {
            return PlayerPrefs.GetInt("selectedCharacterIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("selectedCharacterIndex", value);
        }
    }

    void Start()
    {
        cameraFirstPos = Camera.main.transform.position;
        StartCoroutine(CreateCharacterImageIE());
    }

    public void OpenShopMenu()
    {
        // The rewarded-video button is enabled only when an incentivized ad is available, and this
        // is updated even if the scene switch below is skipped.
        buttonScene_04_RewardedVideo.interactable = M_Heyzap.I.HZIncentivizedAdIsAvailable();
        // Any empty slot means the snapshot coroutine has not finished, so the method returns and
        // stays on the current scene.
        foreach (Texture2D t in characterTextures)
        {
            if (t == null)
            {
                return;
            }
        }
        M_Menu.I.ChooseScene(4);
    }

    public void CloseShopMenu()
    {
        M_Menu.I.ChooseScene(6);
        Character.I.ResetBallPosition();
    }

    #region Create_Character_Images
    IEnumerator CreateCharacterImageIE()
    {
        // The array is sized to the prefab count. For example, 5 prefabs give slots 0 to 4, filled
        // in prefab order.
        characterTextures = new Texture2D[M_Game.I.characterPrefabs.Length];
        childCamera.gameObject.SetActive(true);

        for (int i = 0; i < M_Game.I.characterPrefabs.Length; i++)
        {
            GameObject g = Instantiate(M_Game.I.characterPrefabs[i].transform.GetChild(0).gameObject, childCamera.transform.GetChild(0));
            g.transform.localScale = new Vector3(1, 1, 1);
            g.transform.localPosition = new Vector3(0, 0, 0);
            // Every instance gets the same unit scale, the same origin and a fixed −40/20 degree
            // tilt, so all snapshots share one framing.
            g.transform.localEulerAngles = new Vector3(-40, 20, 0);
            yield return new WaitForEndOfFrame();

            int sqr = 128;
            // The texture is square with a 24-bit depth buffer. The readback texture is RGB24
            // without mipmaps, so the snapshot has no alpha.
            RenderTexture tempRT = new RenderTexture(sqr, sqr, 24);
            Texture2D virtualPhoto = new Texture2D(sqr, sqr, TextureFormat.RGB24, false);
            childCamera.aspect = 1.0f;
            childCamera.targetTexture = tempRT;
            childCamera.Render();
            // ReadPixels copies from RenderTexture.active, so the temporary texture must be made
            // active before reading.
            RenderTexture.active = tempRT;
            virtualPhoto.ReadPixels(new Rect(0, 0, sqr, sqr), 0, 0);
            yield return new WaitForEndOfFrame();

            // The instance is destroyed before the next iteration spawns its own, so only one
            // character is ever in front of the camera. Apply uploads the read pixels so the
            // texture can be displayed.
            Destroy(g);
            virtualPhoto.Apply();
            characterTextures[i] = virtualPhoto;

            // Active texture and camera target are cleared before tempRT is destroyed, so nothing
            // keeps pointing at a destroyed texture.
            RenderTexture.active = null;
            childCamera.targetTexture = null;
            Destroy(tempRT);
        }
        childCamera.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        // Items are refreshed only now because ShopItem.OnEnable reads characterTextures at its
        // own characterIndex.
        foreach (ShopItem s in shopItems)
        {
            s.OnEnable();
        }

        ShopAlertCont sAC = FindObjectOfType<ShopAlertCont>();
        if (sAC != null)
        {
            // The alert is re-checked only when its object is active, since its check runs as a
            // coroutine.
            if (sAC.gameObject.activeSelf)
            {
                sAC.OnEnable();
            }
        }
    }

    public void RewardedVideoComplete()
    {
        // Grants 20 diamonds, re-checks ad availability and punches the diamond counter as
        // feedback.
        M_Score.I.TotalDiamond += 20;
        buttonScene_04_RewardedVideo.interactable = M_Heyzap.I.HZIncentivizedAdIsAvailable();
        iTween.PunchScale(totalDiamondText_04.gameObject, iTween.Hash("amount", new Vector3(1.1f, 1.1f, 1.1f), "time", 0.5f));
    }
    #endregion
    #region INSTANCE
    public static M_Shop II;

    public static M_Shop I
    {
        get
        {
            if (II == null)
            {
                II = GameObject.Find("M_Shop").GetComponent<M_Shop>();
            }

            return II;
        }
    }
    #endregion
}
