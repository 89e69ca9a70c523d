/*
 * Each test rebuilds the world through TestWorld, drives one manager such as InappMgr, CloudMgr,
 * PushNoticeMgr or PermisstionsMgr, then runs just enough frames for the deferred answers to
 * arrive before asserting. The static helpers read results back from the plug-in singletons:
 * whether the banner is on screen, the current player's all-time global score on the leaderboard,
 * and whether any active message box shows a given text. The cloud tests follow a chain of login,
 * score and achievement steps and count the frames between them. Achievement rules are prepared
 * through SetRuleCount, which writes the counter a rule index reads.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Purchases, ads, cloud, notices, permissions and settings through the plug-in stand-ins, which
/// answer unpaid and call back a frame later.
/// </summary>
public class StoreTests
{
    /// <summary>
    /// Leaderboard that SubmittedScore reads; the cloud tests expect CloudMgr's score submission to
    /// land on this board.
    /// </summary>
    const string Board = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// Achievement the cloud tests expect to turn on once eat_peach is 2 and a game result is sent,
    /// while the second one stays off.
    /// </summary>
    const string FirstAchievement = "YOUR_ACHIEVEMENT_ID_1";

    /// <summary>
    /// Ad removal is judged by this flag alone: true while the AdMob controller reports its banner
    /// as displayed.
    /// </summary>
    static bool BannerOnScreen
    {
        get { return AndroidAdMobController.Instance.IsBannerOnScreen; }
    }

    /// <summary>
    /// Null when the board is unknown or holds no score for the current player, so an assert
    /// against a number fails instead of throwing.
    /// </summary>
    static long? SubmittedScore
    {
        get
        {
            GPLeaderBoard board = GooglePlayManager.Instance.GetLeaderBoard(Board);
            // Only the all-time global entry is read; a null board short-circuits to a null score.
            GPScore score = null == board ? null : board.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
            return null == score ? (long?)null : score.LongScore;
        }
    }

    static bool MsgBoxSays(string _text)
    {
        // Scans every object the host knows; objects without a UIMsgBox give null and are skipped,
        // and a box counts only if active in the hierarchy with exactly matching text.
        return UnityHost.AllObjects().Select((GameObject _obj) => _obj.GetComponent<UIMsgBox>())
            .Any((UIMsgBox _box) => null != _box && _box.gameObject.activeInHierarchy && _box.text.text == _text);
    }

    // ---- purchases and ads

    [Fact]
    public void UnpaidPurchaseKeepsAdsAndATestOwnedAdsProductRemovesThem()
    {
        TestWorld.StartMain();   // the store starts with the game
        // The banner shows at start because no ads product is owned yet.
        Assert.True(BannerOnScreen);
        Assert.True(InappMgr.Instance.isInit);

        InappMgr.Instance.SuccsesPurchase(InappMgr.eITEM_TYPE.eITEM_1);   // answered unpaid
        // Two frames give the unpaid answer time to arrive before checking that inventory slot 0
        // stays empty and the banner stays.
        TestWorld.Frames(2);
        Assert.False(InappMgr.Instance.IsHaveInven(0));
        Assert.True(BannerOnScreen);

        // Marks the product as already owned in the purchasing layer; one frame later the store
        // has put it in the ads inventory and hidden the banner.
        UnityPurchasing.TestOnly_OwnProduct("inapp_ads");
        TestWorld.Frames(1);
        Assert.True(InappMgr.Instance.IsHaveInven(InappMgr.eINVEN_TYPE.eINVEN_ADS));
        Assert.False(BannerOnScreen);
    }

    [Fact]
    public void AnOwnedAdsProductBootsWithTheBannerHidden()
    {
        TestWorld.Reset();
        // Owned before Program.Open, so the store finds it during its own start and one frame
        // hides the banner with no purchase call.
        UnityPurchasing.TestOnly_OwnProduct("inapp_ads");
        Example.Program.Open();
        TestWorld.Frames(1);

        Assert.False(BannerOnScreen);
    }

    [Fact]
    public void RestoreShowsItsMessageOnTheFirstTap()
    {
        // The list is static, so it is emptied before the start to keep the later equality exact.
        AndroidMessage.Shown.Clear();
        TestWorld.StartMain();
        Assert.Empty(AndroidMessage.Shown);   // the restore that the store's start runs says nothing

        // A restore asked for after start, unlike the one at start, shows exactly one message
        // within two frames.
        InappMgr.Instance.InappReset();
        TestWorld.Frames(2);
        Assert.Equal(new[] { "YOUR PHRCHASES WERE SUCCESSFULLY RESTORED" }, AndroidMessage.Shown);
    }

    [Fact]
    public void AndroidBillingAnswersUnpaidAndAWrongPayloadOpensTheHackingBox()
    {
        TestWorld.StartMain();
        // A separate Android billing component is built and initialised by hand on top of the
        // already started store.
        InAppAndroid_Native billing = new GameObject("billing").AddComponent<InAppAndroid_Native>();
        billing.Init();
        TestWorld.Frames(2);
        Assert.True(InappMgr.Instance.isInit);

        // An unpaid answer leaves the product unowned after one frame.
        billing.SuccsesPurchase("inapp_ads");
        TestWorld.Frames(1);
        Assert.False(billing.IsHave("inapp_ads"));

        // Owns the product with a payload that does not match, so the ownership check passes while
        // consuming it opens the hacking box.
        AndroidInAppPurchaseManager.Instance.TestOnly_OwnProduct("inapp_ads", "forged");
        Assert.True(billing.IsHave("inapp_ads"));
        billing.ConsumeProduct("inapp_ads");
        TestWorld.Frames(1);
        Assert.True(MsgBoxSays("hacking?"));
        // The banner stays, so the forged ownership removed no ads.
        Assert.True(BannerOnScreen);
    }

    [Fact]
    public void ReceiveRewardGrantsItsAmountOfGold()
    {
        TestWorld.Reset();
        // Built outside any scene; the third argument is the amount, so 30 gold lands on a fresh
        // GameData that starts at zero.
        new InappComponent("gold_30", InappComponent.eCOST_TYPE.gold, 30, 1000).ReceiveReward();
        Assert.Equal(30, XcSingleton<GameInfoMgr>.Instance.gameData.getGold);
    }

    // ---- cloud

    [Fact]
    public void LoginChainThenGameResultSubmitsTheScoreAndUnlocksAMetAchievement()
    {
        TestWorld.StartMain();   // the start signs in
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);

        GameData data = XcSingleton<GameInfoMgr>.Instance.gameData;
        // Best score 120 and two peaches are what GameResult reads: the score goes to the board
        // and to serverScore, and the peach count meets the first achievement's rule.
        data.SetBestScore(120);
        data.eat_peach = 2;
        CloudMgr.Instance.GameResult();
        // Three frames cover the chained score submission and achievement step.
        TestWorld.Frames(3);

        Assert.Equal(120, SubmittedScore);
        Assert.Equal(120, XcSingleton<GameInfoMgr>.Instance.serverScore);
        Assert.Equal(AchievementCloud.eSTATE.on, CloudMgr.Instance.getAchievementList[FirstAchievement].state);
        Assert.Equal(AchievementCloud.eSTATE.off, CloudMgr.Instance.getAchievementList["YOUR_ACHIEVEMENT_ID_2"].state);

        // The same best score again submits nothing; a reload keeps the unlocked achievement on.
        int submits = 0;
        // Counts score-submitted events during the second result; the handler is removed right
        // after because the event is static and would outlive this test.
        System.Action<GP_LeaderboardResult> count = (GP_LeaderboardResult _result) => submits++;
        GooglePlayManager.ActionScoreSubmited += count;
        // With serverScore already 120, the unchanged best score submits nothing.
        CloudMgr.Instance.GameResult();
        TestWorld.Frames(3);
        GooglePlayManager.ActionScoreSubmited -= count;
        Assert.Equal(0, submits);

        // Reloading the achievements from the cloud keeps the state the unlock set.
        CloudMgr.Instance.LoadAchievements();
        TestWorld.Frames(2);
        Assert.Equal(AchievementCloud.eSTATE.on, CloudMgr.Instance.getAchievementList[FirstAchievement].state);
        Assert.Equal(AchievementCloud.eSTATE.off, CloudMgr.Instance.getAchievementList["YOUR_ACHIEVEMENT_ID_2"].state);
    }

    [Fact]
    public void LoginRunsTheLoginThenTheAchievementLoadThenClosesTheLoadingImage()
    {
        TestWorld.StartMain();
        // Opened by hand so the test can see when the chain closes it.
        UIMsgBoxMgr.Instance.OpenLoadingImg();

        CloudMgr.Instance.Login();
        TestWorld.Frames(1);   // signed in: the achievement load starts
        Assert.True(UIMsgBoxMgr.Instance.loadingImg.activeSelf);
        TestWorld.Frames(1);   // loaded: the chain is done
        Assert.False(UIMsgBoxMgr.Instance.loadingImg.activeSelf);
        // Five achievements come back from the load.
        Assert.Equal(5, CloudMgr.Instance.getAchievementList.Count);
    }

    [Fact]
    public void AFailureClearsTheChainAndClosesTheLoadingImage()
    {
        TestWorld.StartMain();
        XcSingleton<GameInfoMgr>.Instance.gameData.SetBestScore(50);
        XcSingleton<GameInfoMgr>.Instance.gameData.eat_peach = 2;
        UIMsgBoxMgr.Instance.OpenLoadingImg();

        CloudMgr.Instance.GameResult();   // the score step runs, the achievement step waits
        // Failing while the achievement step waits drops it at once: the loading image closes
        // before any frame, yet the score submission already started still lands.
        CloudMgr.Instance.UpdateAction_Failed();
        Assert.False(UIMsgBoxMgr.Instance.loadingImg.activeSelf);
        TestWorld.Frames(3);

        Assert.Equal(50, SubmittedScore);
        // The dropped step never unlocks the achievement, even though the peach count meets its
        // rule.
        Assert.Equal(AchievementCloud.eSTATE.off, CloudMgr.Instance.getAchievementList[FirstAchievement].state);
    }

    [Fact]
    public void SignedOutLoadDataOpensNoLoadingImageAndShowsSignInFirst()
    {
        TestWorld.Reset();
        // A tagged UI root is made without starting the scene, so the signed-out path has
        // somewhere to attach its UI.
        new GameObject("UIRoot").tag = "AttachUI";
        CloudMgr.Instance.LoadData();
        // Signed out, LoadData leaves the loading image never created rather than created and
        // closed.
        Assert.Null(UIMsgBoxMgr.Instance.loadingImg);

        // A submission that fails does not take the local best as the server score.
        XcSingleton<GameInfoMgr>.Instance.gameData.SetBestScore(50);
        TestWorld.Frames(1);
        // The submission fails, so serverScore stays at its zero default instead of taking the
        // local best of 50.
        CloudMgr.Instance.getCloudBase.SetScore(50);
        TestWorld.Frames(1);
        Assert.Equal(0, XcSingleton<GameInfoMgr>.Instance.serverScore);

        // Signed out, ShowRanking signs in first, leaving the connection connected.
        CloudMgr.Instance.ShowRanking();
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);

        // Reset again so ShowAchievement also starts signed out.
        TestWorld.Reset();
        CloudMgr.Instance.ShowAchievement();
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
    }

    [Fact]
    public void CloudSaveThenLoadAnsweredYesGivesTheSavedGoldBackAndNoChangesNothing()
    {
        TestWorld.StartMain();
        GameData data = XcSingleton<GameInfoMgr>.Instance.gameData;
        // 70 gold is saved to the cloud and 50 then spent locally, so a NO answer keeps 20 and a
        // YES restores the saved 70.
        data.AddGold(70);
        CloudMgr.Instance.SaveData();
        TestWorld.Frames(3);
        Assert.Contains("Games Saved successed", AndroidMessage.Shown);
        data.AddGold(-50);

        CloudMgr.Instance.LoadData();   // the dialog answers NO
        TestWorld.Frames(4);
        Assert.Equal(20, XcSingleton<GameInfoMgr>.Instance.gameData.getGold);

        // The next dialog answers YES; four frames cover the load, the dialog and the restore.
        AndroidDialog.NextAnswer = AndroidDialogResult.YES;
        CloudMgr.Instance.LoadData();
        TestWorld.Frames(4);
        Assert.Equal(70, XcSingleton<GameInfoMgr>.Instance.gameData.getGold);
        Assert.False(UIMsgBoxMgr.Instance.loadingImg.activeSelf);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 100)]
    [InlineData(2, 100)]
    [InlineData(3, 5)]
    [InlineData(4, 100)]
    public void AnAchievementRuleIsMetAboveItsCount(int _index, int _count)
    {
        TestWorld.Reset();
        // The rule index picks the counter: a count equal to the rule's number is not enough and
        // one more meets it, e.g. index 0 with eat_peach 1 fails and 2 succeeds.
        AchievementCloud achievement = new AchievementCloud("id", _index);
        SetRuleCount(_index, _count);
        Assert.False(achievement.IsSuccess());
        SetRuleCount(_index, _count + 1);
        Assert.True(achievement.IsSuccess());
        // Index 5 has no rule, so it fails whatever the counters hold.
        Assert.False(new AchievementCloud("id", 5).IsSuccess());
    }

    /// <summary>
    /// Writes the counter a rule index reads: peaches, mushrooms, gold, saved users or total plays.
    /// </summary>
    static void SetRuleCount(int _index, int _count)
    {
        GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
        switch (_index)
        {
            case 0: info.gameData.eat_peach = _count; break;
            case 1: info.gameData.eat_mushroom = _count; break;
            case 2: info.gameData.eat_gold = _count; break;
            case 4: info.gameData.play_total_count = _count; break;
            case 3:   // a saved user list with that many users
                // With _count 5 this writes haveList [1,2,3,4,5] into the save file, then loads it
                // back so userData holds five users.
                string users = string.Join(",", Enumerable.Range(1, _count));
                File.WriteAllText(Path.Combine(Application.persistentDataPath, UserSaveData.fileName + ".json"),
                    "{\"version\":1,\"selectUserIdx\":1,\"haveList\":[" + users + "]}");
                info.userData.LoadFile(UserSaveData.fileName);
                break;
        }
    }

    // ---- notices, permissions, settings

    [Fact]
    public void AScheduledNoticeCanBeCancelledAloneOrWithTheRest()
    {
        TestWorld.Reset();
        // Two notices at 60 and 120 seconds, kept in the order they were set, so index 0 is the
        // first.
        PushNoticeMgr.Instance.SetPushNotice("title", "first", 60);
        PushNoticeMgr.Instance.SetPushNotice("title", "second", 120);
        AndroidNotificationManager notices = AndroidNotificationManager.Instance;
        Assert.Equal(2, notices.LocalNotifications.Count);

        // Cancelling by one notice's id removes only that notice.
        PushNoticeMgr.Instance.GetComponent<PushNoticeAndroid>().CancelLocal(notices.LocalNotifications[0].Id);
        Assert.Equal("second", notices.LocalNotifications.Single().Message);

        // Clear removes every notice still scheduled.
        PushNoticeMgr.Instance.Clear();
        Assert.Empty(notices.LocalNotifications);
    }

    [Fact]
    public void AMissingPermissionIsAskedAndRequestedOnYesOnly()
    {
        TestWorld.Reset();
        // Only the tables are loaded; no scene is started for this test.
        XcSingleton<TableMgr>.Instance.Load();

        Assert.False(PermisstionsMgr.Instance.CheckPermission());   // the dialog answers NO
        TestWorld.Frames(1);
        // A NO answer leaves the storage permission ungranted.
        Assert.False(PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE));

        AndroidDialog.NextAnswer = AndroidDialogResult.YES;
        // Still false on the YES pass because the grant comes a frame later; the next check then
        // passes.
        Assert.False(PermisstionsMgr.Instance.CheckPermission());
        TestWorld.Frames(1);
        Assert.True(PermisstionsMgr.Instance.CheckPermission());
    }
}
