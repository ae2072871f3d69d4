/*
 * Drives the whole game through Host and checks what comes back. Each test points persistent data
 * at a per-process temp folder, wipes PlayerPrefs and captures the console into a StringWriter,
 * then rebuilds the game with Host.Load. It then sends text commands (wait, drag, bounce, pause,
 * call Object Method) and checks both the status line each one returns and everything printed so
 * far. Ring reads slots from that status line, and TurnTo drags so that a chosen slot sits under
 * the ball. Play, Die and GameOverScreen chain commands into paths that many tests share. Some
 * tests set fields on the singletons (M_Score.I, M_Gift.I, M_Heyzap.I) directly to force a case
 * before checking.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time: the game keeps static state.
public class GameTests : IDisposable
{
    /// <summary>
    /// The process id in the folder name keeps separate test processes apart. Within one run every
    /// test shares this folder, so files such as screenshots build up across tests.
    /// </summary>
    static readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Captured before the constructor redirects the console, so Dispose can put the real writer
    /// back.
    /// </summary>
    readonly TextWriter console = Console.Out;

    /// <summary>
    /// Order matters: the data path and the PlayerPrefs wipe must come before Host.Load so the game
    /// loads fresh state. The redirect must also come before it, so that launch messages such as
    /// "promo: requested" land in Printed.
    /// </summary>
    public GameTests()
    {
        Application.persistentDataPath = dataPath;
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Host.Load();
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>
    /// Holds everything printed since construction, across all commands; tests that care only about
    /// later output clear the builder first.
    /// </summary>
    string Printed { get { return output.ToString(); } }

    /// <summary>
    /// Only the last command's status is returned, and null when no command is given.
    /// </summary>
    string Run(params string[] commands)
    {
        string status = null;
        foreach (string command in commands) status = Host.Run(command);
        return status;
    }

    // Ring i slot by slot, as the status line shows it, without the mark of the slot under the ball.
    string Ring(int i) { return Regex.Replace(Host.Status().Split(" | rings ")[1].Split(' ')[i], @"[\[\]]", ""); }

    // Main menu, with new rings until the first ring holds what the test needs, then play.
    void Play(string needs = "")
    {
        // In the launch test the status still shows scene 10 at 2.9 s and has left it by 3.1 s, so
        // 4 s clears the loading screen with margin.
        Run("wait 4");
        while (!needs.All(Ring(0).Contains)) Run("call M_Game GameoverTapToRestart");
        Run("call M_Game MainMenuDragToPlay");
    }

    /// <summary>
    /// One slot per 96 units of drag; with the default direction, a positive drag lowers the slot
    /// index under the ball. Example: the ball is over slot 3 and the wanted character is at index
    /// 1, so the drag is (3 - 1) * 96 = 192, two slots. The character must appear in ring 0, or
    /// IndexOf returns -1 and the drag aims at no slot holding it.
    /// </summary>
    void TurnTo(char slot)
    {
        Run("drag " + (Host.SlotUnderBall(M_Game.I.gameCircleCont.GetChild(0)) - Ring(0).IndexOf(slot)) * 96);
    }

    // A box breaks under the ball, then the ball falls through its empty slot onto the black ring.
    string Die() { return Run("bounce", "bounce", "wait 0.6"); }

    /// <summary>
    /// The 1.5 s wait is what the game-over test shows the score texts need before they appear.
    /// </summary>
    void GameOverScreen()
    {
        Play();
        Die();
        Run("call M_Game GotoGameOverScene", "wait 1.5");
    }

    [Fact]
    public void Launch_LoadingScreenThenMainMenuWithRingsBannerAndSignIn()
    {
        // Calls made during loading leave the scene where it is: opening the shop still reports
        // scene 10, and no banner shows until the scene changes.
        Assert.Equal(1, GameObject.Find("Model Holder").transform.GetChild(0).localScale.x);
        Assert.Contains("scene 10/-1", Run("call M_Shop OpenShopMenu"));
        Assert.Contains("promo: requested", Printed);
        Assert.Contains("ads: started", Printed);
        Assert.Contains("scene 10/-1", Run("wait 2.9"));
        Assert.Contains("play games: signed in", Printed);
        Assert.DoesNotContain("banner", Printed);
        Assert.Contains("scene 6/-1", Run("wait 0.2"));
        Assert.Contains("ads: banner shown at bottom", Printed);
        // At launch ring 0 is W followed by nine of B, P and $, with no D; the level-pass test
        // allows D once the level has gone up.
        Assert.Matches("^W[BP$]{9}$", Ring(0));
        Assert.Equal("KKKKKKKKKK", Ring(1));
        Assert.DoesNotContain(null, M_Shop.I.characterTextures);
    }

    [Fact]
    public void Launch_OfflineGdprCallbackStartsAtOnceAndOnlyOnce()
    {
        // The GDPR callback arriving before loading ends jumps straight to scene 6. The later
        // interstitial-close callback and waits must not show the banner a second time.
        Assert.Contains("scene 6/-1", Run("call M_Telbetor isGdpr true"));
        Assert.Contains("ads: GDPR consent True", Printed);
        Run("call M_Telbetor interstitielDidClose true", "wait 4");
        Assert.Single(Regex.Matches(Printed, "banner shown"));
    }

    [Fact]
    public void Play_DragsTurnTheRingsAndLandingsBreakCollectAndShake()
    {
        // Scores traced through one ring: breaking B gives 1 and 11% (one of nine non-white
        // slots), P raises 1 to 3, $ raises 3 to 4 and adds one diamond, and W adds nothing.
        Play("BP$");
        TurnTo('B');
        string status = Run("bounce");
        Assert.Contains("Score=\"1\"", status);
        Assert.Contains("Percent=\"11% Completed\"", status);
        Assert.Contains("AddedScoreText(Clone)=\"+1\"", status);
        Assert.Single(GameObject.FindGameObjectsWithTag("ArcBrokenPart"));

        TurnTo('P');
        status = Run("bounce");
        Assert.Contains("Score=\"3\"", status);
        Assert.Contains("Points=\"+1\"", status);
        Assert.Equal(2, M_Score.I.WhitePointCombo);
        Assert.True(Character.I.ballEffect.activeSelf);

        TurnTo('$');
        Assert.Contains("Score=\"4\"", Run("bounce"));
        Assert.Equal(1, M_Score.I.TotalDiamond);
        Assert.Equal(1, M_Score.I.LastGameTotalDiamond);
        Assert.Single(M_Game.I.collectedDiamondCont.Cast<Transform>());

        TurnTo('W');
        Assert.Contains("landed on WhiteBox", Run("bounce"));
        // The landing starts a tween on the WhiteBox, seen through its iTween component, which is
        // removed once its time runs out, so the check comes right after the bounce.
        Assert.NotNull(M_Game.I.gameCircleCont.GetComponentInChildren<WhiteBox>().GetComponent<iTween>());
        Assert.Equal(4, M_Score.I.Score);
    }

    [Fact]
    public void LevelPass_LastBoxPassesTheLevelWithNewRingsColoursAndAnInterstitial()
    {
        Play();
        Run("wait 31");
        // Breaks each remaining B, P, D or $ slot one bounce at a time, and ends when ring 0 holds
        // none; the last break leaves no ball in flight ("ball -").
        while (Regex.IsMatch(Ring(0), "[BPD$]"))
        {
            TurnTo(Ring(0).First(c => "BPD$".Contains(c)));
            Run("bounce");
        }
        Assert.Contains("ball -", Host.Status());
        Assert.Contains("LevelCompleted=\"Level 1 passed!\"", Run("wait 0.3"));
        Assert.Contains("scene 11/-1", Host.Status());
        Assert.Contains("scene 7/8", Run("wait 3.5"));
        Assert.Contains("ads: interstitial shown", Printed);
        Assert.Equal(2, M_Score.I.Level);
        Assert.Equal(M_Color.I.Colors[2], M_Game.selectedArcColor);
        Assert.Matches("^W[BPD$]{9}$", Ring(0));
        Assert.Contains("scene 7/-1 ball Ball0", Run("call M_Game MainMenuDragToPlayNewLevel"));
    }

    [Fact]
    public void GameOver_ExplodesReportsOffersContinueThenCountsUp()
    {
        Play("$");
        TurnTo('$');
        // The first bounce collects the diamond. The second leaves no ball, so the score stays 1
        // and the reported best is 1.
        string status = Run("bounce", "bounce");
        Assert.Contains("ball -", status);
        Assert.Single(GameObject.FindGameObjectsWithTag("BallExposionParts"));
        Assert.All(Object.FindObjectsOfType<BoxBlack>(), b => Assert.True(b.boxBlackChildBlackMC_00.enabled));
        Assert.Contains("vibrate: 500 ms", Printed);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best 1", Printed);
        Assert.Contains("scene 5/-1", Run("wait 0.6"));

        // Scene 9 shows no score text at first; it appears only after the 1.5 s wait, hence the
        // check both before and after.
        status = Run("call M_Game GotoGameOverScene");
        Assert.Contains("scene 9/-1", status);
        Assert.DoesNotContain(" Score=", status);
        status = Run("wait 1.5");
        Assert.Contains("Score=\"1\"", status);
        Assert.Contains("TotalDiamond=\"1\"", status);
        Assert.All(M_Heyzap.I.gameOverMenuArray, layout => Assert.False(layout.activeSelf));
    }

    [Fact]
    public void Continue_KeepsTheScoreWithTheWhiteBoxUnderTheBallOnlyOnce()
    {
        Play("B");
        TurnTo('B');
        // With no best yet, this death gets the continue offer (scene 5); with BestScore 10 the
        // last rules test goes straight to scene 9.
        Assert.Contains("scene 5/-1", Die());
        string status = Run("call M_Heyzap GameOverRewardedShow");
        Assert.Contains("scene 7/8 ball Ball0", status);
        Assert.Contains("[W]", status);
        Assert.Equal(1, M_Score.I.Score);
        Run("call M_Game MainMenuDragToPlayNewLevel");
        Run("bounce");
        Assert.Contains("sound: WhiteWallHit", Printed);

        // '.' is the slot the first break emptied. Falling through it again goes straight to scene
        // 9, because the continue is not offered a second time.
        TurnTo('.');
        Assert.Contains("scene 9/-1", Run("bounce", "wait 0.6"));
    }

    [Fact]
    public void Restart_MainMenuWithScoreZeroNewRingsSameLevel()
    {
        GameOverScreen();
        Transform oldRing = M_Game.I.gameCircleCont.GetChild(0);
        Assert.Contains("scene 6/-1 ball Ball0", Run("call M_Game GameoverTapToRestart"));
        // Unity's overloaded == makes a destroyed object compare equal to null, which Assert.Null
        // would not see, so the check goes through == instead.
        Assert.True(oldRing == null);
        Assert.Matches("^W[BP$]{9}$", Ring(0));
        Assert.Equal(1, M_Score.I.Level);

        Assert.Contains("Score=\"0\"", Run("call M_Game MainMenuDragToPlay"));
        TurnTo(Ring(0).First(c => "BP$".Contains(c)));
        Run("bounce");
        int score = M_Score.I.Score;
        Assert.True(score > 0);
        // One more second must not reset the score the bounce earned.
        Assert.Contains("Score=\"" + score + "\"", Run("wait 1"));
    }

    [Fact]
    public void Pause_StopsTheBallUntilTheDragToContinueAndOnlyPlayCounts()
    {
        // A pause before play leaves the bounce without effect on ring 0. During play the status
        // shows 7/2, and the ball stays still until DragToContiune is called.
        Run("wait 4", "pause");
        string ring = Ring(0);
        Assert.Contains("scene 6/-1", Run("bounce"));
        Assert.Equal(ring, Ring(0));
        Run("call M_Game MainMenuDragToPlay");
        Assert.Contains("scene 7/2", Run("pause"));
        Assert.Contains("no ball in flight", Run("bounce"));
        Assert.Contains("scene 7/-1", Run("call M_Game DragToContiuneForPauseScene"));
        Assert.Contains("landed on Box", Run("bounce"));
    }

    [Fact]
    public void Settings_TogglesShowTheirLinesAndReverseTheDrag()
    {
        Run("wait 4");
        Assert.Contains("scene 6/14", Run("call M_Settings ClickSettingButton"));
        // Each toggle starts from its default, so one call to each turns on its black line and
        // flips the reverse image to a scale of -1.
        Run("call M_Settings VibroToggle", "call M_Settings ControlDirectionToggle", "call M_Audio SoundFxToggle", "call M_Audio MusicToggle");
        Assert.True(M_Settings.I.vibroBlackLine.activeSelf && M_Audio.I.soundFXBlackLine.activeSelf && M_Audio.I.musicBlackLine.activeSelf);
        Assert.Equal(-1, M_Settings.I.ReverseGameImage.transform.localScale.x);
        Run("call M_Settings ClickFacebookLikeButton");
        Assert.Contains("open url: https://www.facebook.com/", Printed);
        Assert.Contains("scene 6/-1", Run("call M_Settings ClickSettingBackButton"));

        Run("call M_Game MainMenuDragToPlay");
        int under = Host.SlotUnderBall(M_Game.I.gameCircleCont.GetChild(0));
        // With the control reversed, the same 96-unit drag raises the slot index under the ball by
        // one, the opposite of what TurnTo assumes.
        Run("drag 96");
        Assert.Equal(under + 1, Host.SlotUnderBall(M_Game.I.gameCircleCont.GetChild(0)));
        Die();
        // Vibration is off, so no "vibrate" line may appear anywhere in the output, including the
        // death.
        Assert.DoesNotContain("vibrate", Printed);
    }

    [Fact]
    public void Rate_OpensTheStorePage()
    {
        Run("wait 4", "call M_Rate ClickRateButton");
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", Printed);
    }

    [Fact]
    public void Leaderboard_ShowsTheReportedBest()
    {
        // The best is set before play, and one short game scores far below 57, so the leaderboard
        // keeps 57.
        M_Score.I.BestScore = 57;
        Play();
        Die();
        Run("call M_GPGS OpenLeadreboardUI");
        Assert.Contains("leaderboards: YOUR_LEADERBOARD_ID 57", Printed);
    }

    [Fact]
    public void Shop_BuysWithDiamondsUnlocksSocialBallsAndAlerts()
    {
        Run("wait 4");
        string status = Run("call M_Shop OpenShopMenu");
        Assert.Contains("scene 4/-1", status);
        Assert.Contains("DayCount=\"0/3\"", status);
        ShopItem[] items = M_Shop.I.shopItems.ToArray();
        Assert.True(items[0].selectedCircleImage.activeSelf && items[1].lockedCont.activeSelf);

        Run("call ShopItem1 ShopItemClick");
        Assert.Contains("animation: ShopItem1 DiamondIsNotEnough", Printed);
        Assert.True(items[1].isCharacterLocked);

        // Ten rewarded shop ads take the diamonds from 0 to 200, so each pays 20; buying item 1
        // then spends all 200.
        for (int i = 0; i < 10; i++) Run("call M_Heyzap ShopRewardedShow");
        Assert.Equal(200, M_Score.I.TotalDiamond);
        Run("call M_Shop CloseShopMenu");
        // The alert object exists after closing the shop while 200 diamonds are on hand.
        Assert.True(GameObject.Find("ShopAlert") != null);

        Run("call M_Shop OpenShopMenu", "call ShopItem1 ShopItemClick");
        Assert.Equal(0, M_Score.I.TotalDiamond);
        Assert.False(items[1].isCharacterLocked);
        Assert.True(items[1].selectedCircleImage.activeSelf && !items[0].selectedCircleImage.activeSelf);
        Assert.Contains("sound: ShopItemUnlock", Printed);

        // Items 2 and 3 open their social pages and are unlocked 0.3 s later; Ball3 is chosen
        // because item 3 was clicked last.
        Run("call ShopItem2 ShopItemClick", "call ShopItem3 ShopItemClick", "wait 0.3");
        Assert.Contains("open url: https://www.instagram.com/", Printed);
        Assert.Contains("open url: https://www.facebook.com/", Printed);
        Assert.False(items[2].isCharacterLocked || items[3].isCharacterLocked);
        Assert.Contains("scene 6/-1 ball Ball3", Run("call M_Shop CloseShopMenu"));
    }

    [Fact]
    public void Gifts_FreeGiftsFallAndTheRewardedGiftPaysAFifthOfABall()
    {
        GameOverScreen();
        int before = M_Score.I.TotalDiamond;
        // Each gift visits scene 3 and is back in scene 9 within 2.5 s. Free gifts pay 100 and
        // then 80, and the rewarded gift pays 40, a fifth of the 200 spent in the shop test, for a
        // total of +220.
        Assert.Contains("scene 3/-1", Run("call M_Gift FreeGiftButtonClick"));
        Assert.Contains("scene 9/-1", Run("wait 2.5"));
        Assert.Equal(before + 100, M_Score.I.TotalDiamond);
        Run("call M_Gift FreeGiftButtonClick", "wait 2.5");
        Assert.Equal(before + 180, M_Score.I.TotalDiamond);
        Run("call M_Heyzap GameOverGiftRewarded", "wait 2.5");
        Assert.Contains("TotalDiamond=\"" + (before + 220) + "\"", Host.Status());
    }

    [Fact]
    public void Screenshot_TakesSharesAndGoesBack()
    {
        GameOverScreen();
        Assert.Contains("scene 12/-1", Run("call M_Share ButtonScreenShotClick"));
        Assert.Contains("scene 13/-1", Run("wait 0.2"));
        // The screenshot is 720x1280 wide by high; the score in the share text is 1 or 2, since
        // GameOverScreen plays whatever ring comes up.
        Assert.Equal(1280, GameObject.Find("ScreenshotImage").GetComponent<UnityEngine.UI.Image>().sprite.texture.height);
        Assert.Contains("scene 9/-1", Run("call M_Share ButtonShareTextureClick", "wait 0.2"));
        Assert.Matches("share: 720x1280 image, \"OMG! I scored [12] points", Printed);
        // The newest file is picked by write time because the shared folder may hold screenshots
        // from earlier tests.
        string file = Directory.GetFiles(dataPath, "*.png").OrderBy(File.GetLastWriteTime).Last();
        Assert.DoesNotContain(":", Path.GetFileName(file));
        byte[] png = File.ReadAllBytes(file);
        // 137, 80, 78, 71 are the first four bytes of the PNG file signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));

        Run("wait 1", "call M_Share ButtonScreenShotClick", "wait 0.2");
        Assert.Contains("scene 9/-1", Run("call M_Share ButtonScreenShotSceneBack"));
    }

    [Fact]
    public void RemoveAds_OnlyAPurchaseRemovesBannerInterstitialsAndPromo()
    {
        // Sent as a command, the purchase goes through the store path and is refused. Calling the
        // method in code marks ads as removed, and the false argument undoes that later.
        Assert.Contains("store: not paid", Run("call M_Heyzap RemoveAdsPurchased"));
        Assert.False(M_Heyzap.I.IsRemoveAds());

        M_Heyzap.I.RemoveAdsPurchased();
        Assert.Contains("ads: banner removed", Printed);
        // The output is cleared so that promo and banner lines from the first launch don't count
        // against the reload.
        output.GetStringBuilder().Clear();
        Host.Load();
        Play();
        Run("wait 31");
        Die();
        Assert.Contains("scene 9/-1", Run("call M_Game GotoGameOverScene"));
        Assert.DoesNotContain("promo", Printed);
        Assert.DoesNotContain("banner", Printed);
        Assert.DoesNotContain("interstitial", Printed);

        M_Heyzap.I.RemoveAdsPurchased(false);
        Host.Load();
        Run("wait 4");
        Assert.Contains("promo: requested", Printed);
        Assert.Contains("banner shown", Printed);
    }

    [Fact]
    public void Sounds_EachEventPlaysItsSoundNoneWhileEffectsAreOff()
    {
        Run("wait 4", "call M_Audio ButtonClick");
        Assert.Contains("sound: ButtonClick(Clone)", Printed);
        Play("B");
        TurnTo('B');
        Die();
        // The wall-hit sound is one of five variants, so the check accepts any of WallHit1 to
        // WallHit5.
        Assert.Matches("sound: WallHit[1-5]", Printed);
        Assert.Contains("sound: GameOver", Printed);

        Run("call M_Game GotoGameOverScene", "call M_Game GameoverTapToRestart", "call M_Audio SoundFxToggle");
        output.GetStringBuilder().Clear();
        // Sound effects are now off, and nothing after the clear may print a sound line.
        Run("call M_Audio ButtonClick", "call M_Game MainMenuDragToPlay");
        Die();
        Assert.DoesNotContain("sound:", Printed);
    }

    [Fact]
    public void SavedState_SurvivesARestart()
    {
        Run("wait 4", "call M_Settings VibroToggle", "call M_Settings ControlDirectionToggle");
        M_Score.I.Level = 3;
        M_Score.I.BestScore = 7;
        M_Score.I.TotalDiamond = 30;
        Run("call M_Shop OpenShopMenu", "call ShopItem2 ShopItemClick", "wait 0.3");

        // PlayerPrefs and the data folder are wiped only by the constructor, so this reload reads
        // what was just saved.
        Host.Load();
        string status = Run("wait 4");
        Assert.Contains("BestScore=\"Best : 7\"", status);
        Assert.Contains("TotalDiamond=\"30\"", status);
        Assert.Equal(3, M_Score.I.Level);
        Assert.Contains(Object.FindObjectsOfType<Box>(), b => b.difficultyScore > 0);
        Assert.True(M_Settings.I.vibroBlackLine.activeSelf);
        Assert.Equal(-1, M_Game.I.controlDirection);
        Assert.False(M_Shop.I.shopItems[2].isCharacterLocked);
        Assert.Contains("ball Ball2", status);
    }

    [Fact]
    public void Rules_LevelCirclesAndDifficulty()
    {
        // LevelAddCircle traced: level 4 gives 0, 5 gives 1 and 15 gives 2 extra rings.
        int[] circles = new[] { 4, 5, 15 }.Select(level => { M_Score.I.Level = level; return M_Score.I.LevelAddCircle; }).ToArray();
        Assert.Equal(new[] { 0, 1, 2 }, circles);

        M_Score.I.Level = 2;
        Assert.Equal(2, M_Score.I.LevelDifficultyScore);
        // LevelDifficultyScore grows with both level and play time: level 9 gives 7 at the start,
        // 16 after 35 s and 31 after 60 s.
        M_Score.I.Level = 9;
        M_Score.I.gameStartTime = Time.time;
        Assert.Equal(7, M_Score.I.LevelDifficultyScore);
        M_Score.I.gameStartTime = Time.time - 35;
        Assert.Equal(16, M_Score.I.LevelDifficultyScore);
        M_Score.I.gameStartTime = Time.time - 60;
        Assert.Equal(31, M_Score.I.LevelDifficultyScore);
    }

    [Fact]
    public void Rules_BuildCircleSceneWhiteSlotsBudgetAndBlackRing()
    {
        Run("wait 4");
        M_Score.I.Level = 15;
        // Restarting rebuilds the rings for the new level: 15 gives two extra rings, so there are
        // three playable rings plus a black ring of ten.
        Run("call M_Game GameoverTapToRestart");
        Transform[] rings = M_Game.I.gameCircleCont.Cast<Transform>().ToArray();
        Assert.Equal(4, rings.Length);
        Assert.Equal(10, rings[3].GetComponentsInChildren<BoxBlack>().Length);
        int[] whiteSlots = rings.Take(3).Select(r => Assert.Single(r.GetComponentsInChildren<WhiteBox>()).transform.parent.GetSiblingIndex()).ToArray();
        Assert.NotEqual(whiteSlots[0], whiteSlots[1]);
        Assert.NotEqual(whiteSlots[1], whiteSlots[2]);

        Box[] hard = Object.FindObjectsOfType<Box>().Where(b => b.difficultyScore > 0).ToArray();
        int budget = M_Score.I.LevelDifficultyScore;
        // The hard boxes' scores add up to between budget - 1 and budget + 2. BoxHard1 never
        // carries a score, and 27 is three rings of nine non-white slots, with plain boxes filling
        // every slot a hard box does not.
        Assert.InRange(budget - hard.Sum(b => b.difficultyScore), -2, 1);
        Assert.DoesNotContain(hard, b => b.name == "BoxHard1(Clone)");
        Assert.Equal(27 - hard.Length, rings.Take(3).Sum(r => r.GetComponentsInChildren<Box>().Count(b => b.difficultyScore == 0)));
    }

    [Fact]
    public void Rules_GiftsAndTheirLayout()
    {
        Run("wait 4");
        // The free gift shows after 3 and 12 game-overs but not after 1. The rewarded gift shows
        // after 4 but not after 5. The free amount drops 20 per click, from 100 down to 40.
        bool[] free = new[] { 1, 3, 12 }.Select(n => { M_Gift.I.giftGameOverCount = n; return M_Gift.I.IsFreeGiftButtonActive(); }).ToArray();
        Assert.Equal(new[] { false, true, true }, free);
        M_Gift.I.giftGameOverCount = 4;
        Assert.True(M_Gift.I.IsRewardedGiftActive());
        M_Gift.I.giftGameOverCount = 5;
        Assert.False(M_Gift.I.IsRewardedGiftActive());
        int[] amounts = new[] { 0, 1, 2, 3 }.Select(n => { M_Gift.I.freeGiftClickCount = n; return M_Gift.I.freeGiftDiamondCount; }).ToArray();
        Assert.Equal(new[] { 100, 80, 60, 40 }, amounts);
        Assert.Equal(40, M_Gift.I.rewardedGiftDiamondCount);

        // With both gifts active only the third layout shows; with only the free gift, only the
        // second.
        M_Heyzap.I.isFreeGiftActive = M_Heyzap.I.isRewardedGiftActive = true;
        M_Heyzap.I.GameOverMenuRefresh();
        Assert.Equal(new[] { false, false, true }, M_Heyzap.I.gameOverMenuArray.Select(g => g.activeSelf));
        M_Heyzap.I.isRewardedGiftActive = false;
        M_Heyzap.I.GameOverMenuRefresh();
        Assert.Equal(new[] { false, true, false }, M_Heyzap.I.gameOverMenuArray.Select(g => g.activeSelf));
        Assert.Contains("RewardedGiftAmount=\"+40\"", Run("call M_Game GotoGameOverScene"));
    }

    [Fact]
    public void Rules_LevelColoursWrapThroughThePairs()
    {
        M_Score.I.Level = 4;
        // At level 4 index 0 gives the first colour, and GetColor(1, 5) gives Colors[3].
        Assert.Equal(M_Color.I.Colors[0], M_Color.I.GetColor(0));
        Assert.Equal(M_Color.I.Colors[3], M_Color.I.GetColor(1, 5));
    }

    [Fact]
    public void Rules_NoContinueOfferBelowHalfTheBest()
    {
        // A single death scores far under 5, half the best, so the continue scene is skipped.
        M_Score.I.BestScore = 10;
        Play();
        Assert.Contains("scene 9/-1", Die());
    }

    [Fact]
    public void Rules_DayBallUnlocksOnlyOnceItsDaysHavePassed()
    {
        Run("wait 4", "call M_Shop OpenShopMenu", "call ShopItem4 ShopItemClick");
        ShopItem day = M_Shop.I.shopItems[4];
        Assert.True(day.isCharacterLocked);
        Assert.Equal("0/3", day.dayDescriptionText.text);

        // OnEnable is called by hand so the text refreshes after unlockDays changes; once it reads
        // Completed!, a click unlocks the ball and selects index 4.
        day.unlockDays = 0;
        day.OnEnable();
        Assert.Equal("Completed!", day.dayDescriptionText.text);
        Run("call ShopItem4 ShopItemClick");
        Assert.False(day.isCharacterLocked);
        Assert.Equal(4, M_Shop.I.selectedCharacterIndex);
    }
}
