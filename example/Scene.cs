// The host's part that a Unity scene does (Unity's scene files are not written here): it builds every
// object that the game's scripts find by name or read from a field. Blank objects stand for the art.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The order fixes each screen's index, and M_Menu.scenes keeps that order. Build reaches
    /// screens by position: 3 Gift, 4 Shop, 6 MainMenu, 7 Play, 8 NewLevel, 9 GameOver, 11
    /// LevelPassed, 13 Screenshot and 14 Settings. Character counts boxes only while
    /// M_Menu.SelectedSN00 is 7, which is "Play" in this list, so inserting a name here shifts
    /// every index after it.
    /// </summary>
    static readonly string[] sceneNames = { "Scene00", "Scene01", "Pause", "Gift", "Shop", "Continue", "MainMenu", "Play", "NewLevel", "GameOver", "Loading", "LevelPassed", "ScreenshotTaking", "Screenshot", "Settings" };

    /// <summary>
    /// Makes a named, tagged object. When a parent is given, SetParent is called with
    /// worldPositionStays false, so the new object keeps a zero local position under that parent
    /// and no world position is carried over.
    /// </summary>
    static GameObject Go(string name, Transform parent, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Creates an object that holds one component of type T and returns the component, so callers
    /// can store it directly in a manager's field.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component { return Go(name, parent).AddComponent<T>(); }

    /// <summary>
    /// The object is created with a RectTransform as its transform, so the cast is valid. Its size
    /// is 400 by 20, and these bars are what M_Score.percentImage holds.
    /// </summary>
    static RectTransform Bar(string name, Transform parent)
    {
        var bar = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        bar.SetParent(parent, false);
        bar.sizeDelta = new Vector2(400, 20);
        return bar;
    }

    /// <summary>
    /// Managers are created first, then the cameras and loose containers, then one root per screen.
    /// Each manager's fields are then wired to children of those screens or to prefabs under the
    /// inactive holder. A field that M_Shop or M_Game reads from another manager, such as
    /// characterPrefabs, must be set before the line that uses it.
    /// </summary>
    public static void Build()
    {
        // Prefabs are kept under an inactive holder, so only their copies are ever live.
        Transform prefabs = Go("Prefabs", null).transform;
        // Prefabs created under this holder stay inactive, so Character.Awake and the other
        // start-up messages run only on the copies made from them.
        prefabs.gameObject.SetActive(false);

        // M_Date is created with no fields wired and no reference kept.
        Add<M_Date>("M_Date", null);
        M_Score score = Add<M_Score>("M_Score", null);
        M_Color color = Add<M_Color>("M_Color", null);
        M_Audio audio = Add<M_Audio>("M_Audio", null);
        M_Settings settings = Add<M_Settings>("M_Settings", null);
        M_Shop shop = Add<M_Shop>("M_Shop", null);
        M_Gift gift = Add<M_Gift>("M_Gift", null);
        M_Heyzap heyzap = Add<M_Heyzap>("M_Heyzap", null);
        // These managers need no fields set, so each is added by its runtime type to an object
        // named after its class.
        foreach (Type type in new[] { typeof(M_GPGS), typeof(M_Rate), typeof(M_OpenUrl), typeof(M_Telbetor), typeof(M_Facebook) })
            Go(type.Name, null).AddComponent(type);
        M_Share share = Add<M_Share>("M_Share", null);
        M_Menu menu = Add<M_Menu>("M_Menu", null);
        M_Game game = Add<M_Game>("M_Game", null);

        Camera mainCamera = Add<Camera>("Main Camera", null);
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0, 20.5f, -7);
        shop.childCamera = Add<Camera>("Shop Camera", null);
        Go("Model Holder", shop.childCamera.transform);
        game.gameCircleCont = Go("gameCircleCont", null).transform;
        game.collectedDiamondCont = Go("collectedDiamondCont", null).transform;
        game.gredientSpriteRenderer = Add<SpriteRenderer>("Background", null);

        // One root object is created per name, in sceneNames order, so scenes[i] and
        // menu.scenes[i] are the same screen.
        Transform[] scenes = sceneNames.Select(n => Go(n, null).transform).ToArray();
        menu.scenes = scenes.Select(s => s.gameObject).ToArray();
        // These are named aliases for screens used several times below. Scenes 11 and 13 are each
        // used only once, so they are indexed directly further down.
        Transform gift3 = scenes[3], shop4 = scenes[4], menu6 = scenes[6], play7 = scenes[7], intro8 = scenes[8], over9 = scenes[9], settings14 = scenes[14];

        // Each array holds one Text per screen that shows the figure, so a single value can be
        // written to every copy of it.
        score.ScoreTexts = new[] { Add<Text>("Score", play7), Add<Text>("Score", over9) };
        score.BestScoreText = new[] { Add<Text>("BestScore", menu6), Add<Text>("BestScore", over9) };
        score.gameOverTotalDiamondText = Add<Text>("TotalDiamond", over9);
        shop.totalDiamondText_04 = Add<Text>("TotalDiamond", shop4);
        // The shop's text and the game over text are the same objects already stored in their own
        // fields. Updating this array therefore also updates shop.totalDiamondText_04 and
        // score.gameOverTotalDiamondText.
        score.TotalDiamondText = new[] { Add<Text>("TotalDiamond", menu6), shop.totalDiamondText_04, score.gameOverTotalDiamondText };
        score.levelCurrentText = new[] { Add<Text>("LevelCurrent", play7), Add<Text>("LevelCurrent", intro8) };
        score.levelNextText = new[] { Add<Text>("LevelNext", play7), Add<Text>("LevelNext", intro8) };
        // Both bars come from Bar, so percentImage holds RectTransforms: one on the play screen
        // and one on the new level screen.
        score.percentImage = new[] { Bar("Progress", play7), Bar("Progress", intro8) };
        score.percentText_00 = Add<Text>("Percent", play7);
        score.AddScoreCont = Go("AddScoreCont", play7).transform;
        score.diamondMoveAnimPos = Go("DiamondMoveAnimPos", play7).transform;
        score.diamondMoveAnimPos.position = new Vector3(8, 30, 0);
        // The added score popup is a prefab under the inactive holder, with a child Text named
        // Points. The loop below gives both the popup and that child two Outline components each.
        score.AddedScoreTextPrefab = Add<Text>("AddedScoreText", prefabs);
        Text points = Add<Text>("Points", score.AddedScoreTextPrefab.transform);
        foreach (Text t in new[] { score.AddedScoreTextPrefab, points })
        {
            t.gameObject.AddComponent<Outline>();
            t.gameObject.AddComponent<Outline>();
        }

        color.Colors = new[] { new Color(0.9f, 0.3f, 0.3f), new Color(0.3f, 0.6f, 0.9f), new Color(0.3f, 0.8f, 0.4f), new Color(0.9f, 0.7f, 0.2f), new Color(0.6f, 0.3f, 0.8f), new Color(0.2f, 0.2f, 0.3f) };
        color.Gradients = new[] { new Gradient() };
        // The three Vector2 values use the numbers 0 to 5, which are the indexes of the six Colors
        // above, two per entry.
        color.levelColorIndexs = new List<Vector2> { new Vector2(0, 1), new Vector2(2, 3), new Vector2(4, 5) };

        // There are twelve names, each becoming one AudioSource prefab in this order. The wall hit
        // sound exists as five separate prefabs, WallHit1 to WallHit5.
        string[] sounds = { "WhiteWallHit", "DiamondHit", "WallHit1", "WallHit2", "WallHit3", "WallHit4", "WallHit5", "WhitePointHit", "GameOver", "ShopItemUnlock", "LevelUp", "ButtonClick" };
        audio.audioSourcePrefabs = sounds.Select(s => Add<AudioSource>(s, prefabs)).ToArray();
        // The sound, music and vibration lines, the GDPR button and the reverse image all sit on
        // the Settings screen, scenes[14].
        audio.soundFXBlackLine = Go("SoundFxBlackLine", settings14);
        audio.musicBlackLine = Go("MusicBlackLine", settings14);
        settings.buttonGDPRWindowOpen = Go("GDPRButton", settings14);
        settings.vibroBlackLine = Go("VibroBlackLine", settings14);
        settings.ReverseGameImage = Add<Image>("ReverseGameImage", settings14);

        // Five ball prefabs are made, Ball0 to Ball4. The shop's texture array below is sized from
        // this count, and Character.I indexes this array with M_Shop.selectedCharacterIndex, so
        // that index has to stay between 0 and 4.
        game.characterPrefabs = Enumerable.Range(0, 5).Select(i => Ball(i, prefabs)).ToArray();
        game.circleContPrefab = Add<CircleCont>("Ring", prefabs);
        // The ring prefab gets a Slots child to hold its ten slot objects.
        Transform slots = Go("Slots", game.circleContPrefab.transform).transform;
        // The ten slots are turned 36 degrees apart around z, covering the full circle: Slot0 is
        // at 0, Slot3 at 108 and Slot9 at 324.
        for (int j = 0; j < 10; j++) Go("Slot" + j, slots).transform.localEulerAngles = new Vector3(0, 0, 36 * j);
        game.whitePointContPrefab = Go("WhitePoint", prefabs);
        // The Diamond tag is what Character.BreakBox checks to tell a diamond pickup from a white
        // point.
        game.diamondContPrefab = Go("Diamond", prefabs, "Diamond");
        game.whitePointContFake = Go("WhitePointFake", prefabs);
        // The two numbers given to each box become its difficultyScore and boxLevelIndex.
        // BoxHard1Point and BoxHard3Point are built with hasWhitePoint true, so only those two
        // carry a pickup that BreakBox can reward.
        game.boxPrefab = new[] { MakeBox("Box", 0, 0, false, prefabs), MakeBox("BoxHard1", 1, 1, false, prefabs), MakeBox("BoxHard1Point", 2, 1, true, prefabs), MakeBox("BoxHard2", 2, 2, false, prefabs), MakeBox("BoxHard3Point", 3, 3, true, prefabs) };
        game.boxBlackPrefab = Add<BoxBlack>("BoxBlack", prefabs);
        game.boxBlackPrefab.boxBlackChildBlackMC_00 = Add<Renderer>("Black", game.boxBlackPrefab.transform);
        // The black box's Black renderer starts hidden, the same as the Black child that MakeBox
        // gives every box.
        game.boxBlackPrefab.boxBlackChildBlackMC_00.enabled = false;
        game.whiteBoxPrefab = Add<WhiteBox>("WhiteBox", prefabs);
        GameObject explosion = Go("BallExplosion", prefabs, "BallExposionParts");
        // The explosion prefab is given four Rigidbody pieces as its children.
        for (int i = 0; i < 4; i++) Add<Rigidbody>("Piece" + i, explosion.transform);
        game.ballExposionPartsPrefabs = new[] { explosion };
        game.arc_00_BrokenPrefabs = new[] { Go("ArcBroken", prefabs, "ArcBrokenPart") };
        game.gameOverGredientImages = Enumerable.Range(0, 8).Select(i => Add<Image>("Gradient" + i, over9)).ToArray();
        // A single Button is stored in both fields, so the game and the shop refer to the same
        // rewarded video button.
        game.scene_04_RewardedVideoButtonImage = shop.buttonScene_04_RewardedVideo = Add<Button>("RewardedVideoButton", shop4);
        game.levelCompletedText = Add<Text>("LevelCompleted", scenes[11]);
        game.levelCompleteParticle = Add<ParticleSystem>("LevelCompleteParticles", scenes[11]);

        // The game over layouts: 0 the rewarded gift, 1 the free gift, 2 both.
        GameObject[] layouts = { Go("RewardedGiftLayout", over9), Go("FreeGiftLayout", over9), Go("BothGiftsLayout", over9) };
        // Layout indexes are 0 rewarded, 1 free and 2 both. The button and text arrays below each
        // take one entry from a single-gift layout and one from the BothGifts layout, so every
        // layout that shows an item has its own copy of it.
        heyzap.gameOverMenuArray = layouts;
        game.buttonScene_09_RewardedVideo = new[] { Add<Button>("RewardedGiftButton", layouts[0].transform), Add<Button>("RewardedGiftButton", layouts[2].transform) };
        game.buttonScene_09_FreeGift = new[] { Add<Button>("FreeGiftButton", layouts[1].transform), Add<Button>("FreeGiftButton", layouts[2].transform) };
        gift.rewardedDiamondCountTexts = new[] { Add<Text>("RewardedGiftAmount", layouts[0].transform), Add<Text>("RewardedGiftAmount", layouts[2].transform) };
        gift.diamondTargetPos = Go("DiamondTarget", gift3).transform;
        gift.diamondParent = Go("Diamonds", gift3).transform;
        gift.diamondPrefab = Go("GiftDiamond", prefabs);
        gift.diamondRewardPS = Go("DiamondReward", prefabs);
        // The reward prefab gets an Amount TextMesh child, so each copy made from it brings its
        // own amount label.
        Add<TextMesh>("Amount", gift.diamondRewardPS.transform);

        Transform adsDebug = Go("AdsDebug", heyzap.transform).transform;
        // The ads debug texts sit under this inactive child of M_Heyzap. They exist and can be
        // assigned, but they stay hidden until the child is activated.
        adsDebug.gameObject.SetActive(false);
        heyzap.debugAdsTimerText = Add<Text>("AdsTimer", adsDebug);
        heyzap.debugAdsTimerText2 = Add<Text>("AdsTimer2", adsDebug);
        heyzap.telbetorSquarePos = Go("PromoSquare", menu6).transform;

        share.screenShotImage = Add<Image>("ScreenshotImage", scenes[13]);
        // The aspect fitter is added to the same object as the screenshot image, not to a separate
        // child.
        share.screenShotAsperctRatioFitter = share.screenShotImage.gameObject.AddComponent<AspectRatioFitter>();

        ShopAlertCont alert = Add<ShopAlertCont>("ShopAlertCont", menu6);
        alert.shopAlertAnimationCont = Go("ShopAlert", alert.transform);
        // There is one texture slot per ball prefab, and every slot is null at first.
        shop.characterTextures = new Texture2D[game.characterPrefabs.Length];
        shop.shopUnlockPS = Add<ParticleSystem>("ShopUnlockParticles", prefabs);
        Transform content = Go("Content", shop4).transform;
        // There are five price types, one for each shop item in this order, which is the same
        // count as characterPrefabs.
        ShopItem.PriceType[] priceTypes = { ShopItem.PriceType.diamond, ShopItem.PriceType.diamond, ShopItem.PriceType.instagram, ShopItem.PriceType.facebook, ShopItem.PriceType.day };
        // Each call to Item adds a child to content, and Item reads the child count to name the
        // next one.
        shop.shopItems = priceTypes.Select(p => Item(p, content)).ToList();
    }

    // A ball: its model as child 0, a Rigidbody and its combo effect.
    static Character Ball(int index, Transform prefabs)
    {
        Character ball = Add<Character>("Ball" + index, prefabs);
        // Character.Awake records this position on each copy, and ResetBallPosition moves the ball
        // back to it.
        ball.transform.position = new Vector3(0, 12, 50);
        // The model is added before the other children, so it is always child 0 of the ball.
        Go("Model" + index, ball.transform);
        ball.rb = ball.gameObject.AddComponent<Rigidbody>();
        ball.ballEffect = Go("ComboEffect", ball.transform);
        // The combo effect starts hidden. BallEffectRefresh shows it only while WhitePointCombo is
        // above 1.
        ball.ballEffect.SetActive(false);
        return ball;
    }

    /// <summary>
    /// Builds one box prefab with hidden Black and visible Arc renderers. The box gets a WhitePoint
    /// pickup only when hasWhitePoint is true.
    /// </summary>
    static Box MakeBox(string name, int difficultyScore, int boxLevelIndex, bool hasWhitePoint, Transform prefabs)
    {
        Box box = Add<Box>(name, prefabs);
        box.difficultyScore = difficultyScore;
        box.boxLevelIndex = boxLevelIndex;
        box.boxArcRenderer = Add<Renderer>("Arc", box.transform);
        box.boxChildBlackMC_00 = Add<Renderer>("Black", box.transform);
        box.boxChildBlackMC_00.enabled = false;
        // For boxes built without a white point, whitePointCont stays null, and BreakBox then
        // collects nothing from them.
        if (hasWhitePoint) box.whitePointCont = Go("WhitePoint", box.transform);
        return box;
    }

    static ShopItem Item(ShopItem.PriceType priceType, Transform content)
    {
        // The name comes from content's current child count, so successive items are ShopItem0,
        // ShopItem1 and so on up to ShopItem4.
        ShopItem item = Add<ShopItem>("ShopItem" + content.childCount, content);
        item.gameObject.AddComponent<Animator>();
        item.priceType = priceType;
        // Every item gets the same unlockDays of 3, whatever its price type.
        item.unlockDays = 3;
        Transform t = item.transform;
        // The order fixes the indexes: 0 Instagram, 1 Facebook, 2 Diamond and 3 Day. That is why
        // the price text goes under index 2 and both day texts under index 3.
        item.priceTypeCont = new[] { "Instagram", "Facebook", "Diamond", "Day" }.Select(n => Go(n, t)).ToArray();
        item.priceText = Add<Text>("Price", item.priceTypeCont[2].transform);
        item.dayText = Add<Text>("Days", item.priceTypeCont[3].transform);
        item.dayDescriptionText = Add<Text>("DayCount", item.priceTypeCont[3].transform);
        item.shopItemRawImage = Add<RawImage>("Picture", t);
        item.lockedCont = Go("Locked", t);
        item.unlockedCont = Go("Unlocked", t);
        item.selectedCircleImage = Go("Selected", t);
        return item;
    }
}
