/*
 * Drives the main menu, the play dialogs and small UI components through clicks, handler
 * invocations and frames, then checks the dialogs, saved prefs and gold they leave behind. Most
 * tests start the main scene or a run through TestWorld; the component tests instead build objects
 * by hand and wire their fields before use. MainDlg and Data fetch the current singletons on every
 * call, so they stay valid after each Reset. SavedGold loads a second GameInfoMgr from the save,
 * telling gold written to disk apart from gold held only in memory. PressKey sets a key down and
 * runs one frame so the update code sees it.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's handlers, the pause, message box and result dialogs, the small UI parts.
/// </summary>
public class UiTests
{
    static UIMainDlg MainDlg() { return MonoSingletonBase<GameBaseSystem>.Instance.mainDlg; }
    static GameData Data() { return XcSingleton<GameInfoMgr>.Instance.gameData; }

    static long SavedGold()
    {
        GameInfoMgr saved = new GameInfoMgr();
        saved.LoadData();
        return saved.gameData.getGold;
    }

    static void PressKey(KeyCode _key)
    {
        Input.SetKeyDown(_key);
        TestWorld.Frames(1);
    }

    // ---------------------------------------------------------------- the main menu

    [Fact]
    public void TheShopBuysOrSelectsTheUserWhoseMapTheNextRunStartsOn()
    {
        TestWorld.StartMain();
        GameBaseSystem system = MonoSingletonBase<GameBaseSystem>.Instance;
        UserSaveData user = XcSingleton<GameInfoMgr>.Instance.userData;

        TestWorld.Click("btnUsershop");
        // Thirty frames let the switch to the select state and the shop's opening finish.
        TestWorld.Frames(30);

        Assert.Equal(GameSystemMgr.eSTATE.select, XcSingleton<GameSystemMgr>.Instance.getState);
        Assert.True(system.userShopDlg.isOpenDlg);
        Assert.False(MainDlg().isOpenDlg);
        // The shop's second slot lists the second map by its table name.
        Assert.Equal("Second map", system.userShopDlg.slotList[1].textName.text);

        TestWorld.Click("btnSlot2");   // 100 gold needed: nothing bought
        Assert.False(user.IsHave(2));
        // 150 gold buys the 100-gold slot and leaves 50.
        Data().AddGold(150);
        TestWorld.Click("btnSlot2");
        Assert.Equal(50, Data().getGold);
        Assert.True(user.IsHave(2));
        TestWorld.Click("btnSlot1");   // owned: selected for nothing
        Assert.Equal(1, user.getSelectUserIdx);
        // Already owned, so selecting it costs nothing and the gold stays at 50.
        TestWorld.Click("btnSlot2");
        Assert.Equal(50, Data().getGold);
        Assert.Equal(2, user.getSelectUserIdx);
        // A fresh manager loaded from the save shows that the selection and the spent gold were
        // both written.
        GameInfoMgr saved = new GameInfoMgr();
        saved.LoadData();
        Assert.Equal(2, saved.userData.getSelectUserIdx);
        Assert.Equal(50, saved.gameData.getGold);

        TestWorld.Click("btnBack");
        Assert.Equal(GameSystemMgr.eSTATE.main, XcSingleton<GameSystemMgr>.Instance.getState);
        Assert.True(MainDlg().isOpenDlg);
        // The next run loads the scene of the selected user's map, Stage2 for user 2.
        TestWorld.Click("btnStart");
        TestWorld.Frames(30);
        Assert.Equal("Stage2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ClosingTheTutorialKeepsItClosedOnTheNextMainMenu()
    {
        TestWorld.StartMain();
        Assert.True(MainDlg().tutorialDlg.isOpenDlg);

        // Closing through its button stores tutorial_show as false, which the reopened main menu
        // then reads.
        MainDlg().tutorialDlg.btnClose.onClick.Invoke();
        MainDlg().Open();

        Assert.False(MainDlg().tutorialDlg.isOpenDlg);
        // Without the tutorial the notice opens, once.
        Assert.True(MainDlg().liberDlg.isOpenDlg);
        // The notice is shown only on the first opening without the tutorial.
        MainDlg().Open();
        Assert.False(MainDlg().liberDlg.isOpenDlg);
        Assert.False(ObscuredPrefs.GetBool("tutorial_show", true));
        // The tutorial button still opens it on demand.
        MainDlg().btnTutorial.onClick.Invoke();
        Assert.True(MainDlg().tutorialDlg.isOpenDlg);
    }

    [Fact]
    public void SoundToggleSavesBothVolumes()
    {
        TestWorld.StartMain();

        // Setting isOn fires the toggle handler; a new SoundMgr reads back the saved volumes, 0
        // for both when off and 0.3 music with 1 effects when on.
        MainDlg().toggleSound.isOn = false;
        Assert.Equal(0f, new SoundMgr().getBgmVolume);
        Assert.Equal(0f, new SoundMgr().getEffectSoundVolume);

        MainDlg().toggleSound.isOn = true;
        Assert.Equal(0.3f, new SoundMgr().getBgmVolume);
        Assert.Equal(1f, new SoundMgr().getEffectSoundVolume);
    }

    [Fact]
    public void RewardButtonGivesThirtySavedGoldAndHides()
    {
        TestWorld.StartMain();
        // The ad reward button is shown by hand; its click grants 30 gold, saves it and hides the
        // button.
        MainDlg().btnUnityAd.gameObject.SetActive(true);

        MainDlg().btnUnityAd.onClick.Invoke();

        Assert.Equal(30L, Data().getGold);
        Assert.Equal(30L, SavedGold());
        Assert.False(MainDlg().btnUnityAd.gameObject.activeSelf);
    }

    [Fact]
    public void ReviewOpensTheUrlHidesTheButtonAndSavesIt()
    {
        TestWorld.StartMain();

        // One click opens the review link, hides the button and stores the review pref as false.
        MainDlg().btnReview.onClick.Invoke();

        Assert.Contains(XcSingleton<GameInfoMgr>.Instance.GetReviewURL(), Application.openedURLs);
        Assert.False(MainDlg().btnReview.gameObject.activeSelf);
        Assert.False(ObscuredPrefs.GetBool("review", true));
    }

    [Fact]
    public void BossButtonShowsTheBossTutorialUntilABossIsHeldThenOpensTheBossMap()
    {
        TestWorld.StartMain();

        // With no boss held, the button opens the boss tutorial and stores show_boss as true.
        MainDlg().btnBoss.onClick.Invoke();
        Assert.True(MainDlg().bossTutorialDlg.isOpenDlg);
        Assert.True(ObscuredPrefs.GetBool("show_boss", false));

        // Holding boss 1, the same button loads the boss map's scene within two frames; the scene
        // name is the map table's path.
        Data().bossList.Add(1);
        MainDlg().btnBoss.onClick.Invoke();
        TestWorld.Frames(2);
        Assert.Equal(XcSingleton<TableMgr>.Instance.mapTable.GetRecord(GameBaseMgr.BOSS_MAP_IDX).strPath, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeClosesTheCouponThenTheQuitDialogElseCallsTheExit()
    {
        TestWorld.StartMain();
        // The tutorial is closed first so Escape meets only the coupon and quit dialogs.
        MainDlg().tutorialDlg.Close();
        MainDlg().btnCoupon.onClick.Invoke();
        MainDlg().quitDlg.Open();

        // Each Escape closes the topmost dialog: the coupon first, then quit, and with none open
        // it asks Android to exit.
        PressKey(KeyCode.Escape);
        Assert.False(MainDlg().couponDlg.isOpenDlg);
        Assert.True(MainDlg().quitDlg.isOpenDlg);

        PressKey(KeyCode.Escape);
        Assert.False(MainDlg().quitDlg.isOpenDlg);

        // The call log is cleared so only calls made by this Escape are searched.
        AndroidJavaObject.calls.Clear();
        PressKey(KeyCode.Escape);
        Assert.Contains(AndroidJavaObject.calls, _call => _call.Contains("initExit"));
    }

    [Fact]
    public void AUsedCouponHidesTheCouponButton()
    {
        TestWorld.StartMain();
        // Shown by hand; setting use_coupon and running one frame lets the main menu hide it.
        MainDlg().btnCoupon.gameObject.SetActive(true);

        ObscuredPrefs.SetBool("use_coupon", true);
        TestWorld.Frames(1);

        Assert.False(MainDlg().btnCoupon.gameObject.activeSelf);
    }

    // ---------------------------------------------------------------- dialogs

    [Fact]
    public void PauseStopsTheRunReplayResumesItAndMenuReturnsToMain()
    {
        TestWorld.StartRun();
        UIPauseDlg pause = MonoSingletonBase<UIPlayDlg>.Instance.pauseDlg;

        // Pausing stops both the game logic and the spawner.
        TestWorld.Click("btnPause");
        Assert.True(XcSingleton<GameLogicMgr>.Instance.isPause);
        Assert.True(MonoSingletonBase<SpawnManager>.Instance.isPause);

        // The pause dialog's own sound toggle changes the running SoundMgr.
        pause.toggleSound.isOn = false;
        Assert.Equal(0f, XcSingleton<SoundMgr>.Instance.getBgmVolume);

        TestWorld.Click("btnReplay");
        Assert.False(XcSingleton<GameLogicMgr>.Instance.isPause);
        Assert.False(MonoSingletonBase<SpawnManager>.Instance.isPause);

        TestWorld.Click("btnPause");
        // 25 run gold earned before leaving, which must not reach the saved gold.
        XcSingleton<GameLogicMgr>.Instance.AddGold(25);
        TestWorld.Click("btnMenu");
        Assert.Equal(GameSystemMgr.eSTATE.main, XcSingleton<GameSystemMgr>.Instance.getState);

        // The left run stops: it never ends in the result, which would bank its gold and ask for an ad.
        int ads = 0;
        // Counts interstitial loads and openings, none of which may happen while the frames pass.
        System.Action count = () => ads++;
        AndroidAdMobController.Instance.OnInterstitialLoaded += count;
        AndroidAdMobController.Instance.OnInterstitialOpened += count;
        // 300 frames at 1/30 s is ten seconds of play for a result to appear if the run were still
        // going.
        TestWorld.Frames(300);
        Assert.False(MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.isOpenDlg);
        Assert.Equal(0, Data().getGold);
        Assert.Equal(0, XcSingleton<GameInfoMgr>.Instance.getReStartCount);
        Assert.Equal(0, ads);
    }

    [Fact]
    public void TheDebugKillButtonKillsEveryMonsterAndTheInfoButtonShowsTheSystemInfo()
    {
        TestWorld.StartRun();
        // Forty frames let the spawner put out monsters; spawning is then paused so the set stays
        // fixed.
        TestWorld.Frames(40);
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        // Copied so the references survive the monsters' removal from the manager's list.
        List<MonsterEntity> monsters = new List<MonsterEntity>(XcSingleton<EntityMgr>.Instance.getMonsterList.Values);
        Assert.NotEmpty(monsters);

        // The debug panel's kill button answers with its click text; one frame puts every monster
        // into DEATH and 150 more remove them all.
        TestWorld.Click("btnDebug");
        Assert.Equal("clicked m_Btn5", TestWorld.Click("m_Btn5"));
        TestWorld.Frames(1);
        Assert.All(monsters, (MonsterEntity _mob) => Assert.True(_mob.IsCurState(eENTITY_FSM.DEATH)));
        TestWorld.Frames(150);
        Assert.Empty(XcSingleton<EntityMgr>.Instance.getMonsterList);

        TestWorld.Click("btnDebug");
        // The FPS button opens the system info dialog; FPS reads 30 because every frame lasts 1/30
        // s.
        TestWorld.Click("m_FpsBtn");
        // Single demands exactly one active info dialog among all objects.
        SystemInfoDlg info = UnityHost.AllObjects().Select((GameObject _obj) => _obj.GetComponent<SystemInfoDlg>())
            .Single((SystemInfoDlg _dlg) => null != _dlg && _dlg.gameObject.activeInHierarchy);
        Assert.StartsWith("FPS:30", info.m_FpsInfo.text);
        Assert.StartsWith("mono:", info.m_MemoryInfo.text);
    }

    [Fact]
    public void MessageBoxOpensUnderTheUiRootAndOkRunsItsCallbackAndClosesIt()
    {
        TestWorld.StartMain();
        bool isOk = false;

        // An OK_BTN box with an OK callback and no cancel callback.
        UIMsgBox box = XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN, "title", "text", () => isOk = true, null);

        // Parented under the object tagged AttachUI.
        Assert.Equal("AttachUI", box.transform.parent.tag);
        Assert.True(box.gameObject.activeInHierarchy);
        Assert.Equal("text", box.text.text);
        // The centre button's label is entry 6 of the string table.
        Assert.Equal(XcSingleton<TableMgr>.Instance.stringTable.GetText(6), box.textBtnCenter.text);
        box.btnCenterOk.onClick.Invoke();
        TestWorld.Frames(1);
        Assert.True(isOk);
        // Unity's overloaded null check is true once the object is destroyed, so OK runs the
        // callback and destroys the box within a frame.
        Assert.True(null == box);
    }

    [Fact]
    public void LoadingImageOpensUnderTheUiRootAndCloses()
    {
        TestWorld.StartMain();

        XcSingleton<UIMsgBoxMgr>.Instance.OpenLoadingImg();
        GameObject img = XcSingleton<UIMsgBoxMgr>.Instance.loadingImg;
        Assert.True(img.activeSelf);
        // Parented under the AttachUI root like the message box.
        Assert.Equal("AttachUI", img.transform.parent.tag);

        XcSingleton<UIMsgBoxMgr>.Instance.CloseLoadingImg();
        Assert.False(img.activeSelf);
    }

    [Fact]
    public void ResultItemPopupShowsTheItemNameAndItsButtonClosesIt()
    {
        TestWorld.StartMain();
        // Keeps the last record enumerated; any item will do.
        ItemRecord record = null;
        foreach (ItemRecord item in XcSingleton<TableMgr>.Instance.itemTable.getRecordList.Values)
        {
            record = item;
        }
        GameObject obj = new GameObject("popup");
        // Kept inactive while its fields are wired, so the component's start-up runs only after
        // they are set.
        obj.SetActive(false);
        UIResultItemPopupDlg popup = obj.AddComponent<UIResultItemPopupDlg>();
        popup.btnClick = new GameObject("btnClick").AddComponent<Button>();
        popup.textName = new GameObject("textName").AddComponent<Text>();
        popup.image = new GameObject("image").AddComponent<Image>();
        obj.SetActive(true);
        bool isClosed = false;
        // closeEvent shows whether the button closes the popup through it.
        popup.closeEvent = () => isClosed = true;

        // SetItem fills the record's name and sprite; the click then closes the popup and raises
        // closeEvent.
        popup.SetItem(record.index);
        popup.btnClick.onClick.Invoke();

        Assert.Equal(record.GetName(), popup.textName.text);
        Assert.NotNull(popup.image.sprite);
        Assert.True(isClosed);
        Assert.False(popup.isOpenDlg);
    }

    [Fact]
    public void MoneyTextsFollowTheSavedAndTheRunGold()
    {
        TestWorld.StartMain();
        // UIShowMoney follows the saved gold and UIPlayShowMoney the run's gold; one frame
        // refreshes both.
        UIShowMoney show = new GameObject("show").AddComponent<UIShowMoney>();
        show.textGold = new GameObject("textGold").AddComponent<Text>();
        UIPlayShowMoney play = new GameObject("play").AddComponent<UIPlayShowMoney>();
        play.textGold = new GameObject("textGold").AddComponent<Text>();

        Data().AddGold(120);
        XcSingleton<GameLogicMgr>.Instance.AddGold(7);
        TestWorld.Frames(1);

        Assert.Equal("120", show.textGold.text);
        Assert.Equal("7", play.textGold.text);
    }

    [Fact]
    public void CoolTimeFillsDownAndHidesAtZero()
    {
        TestWorld.Reset();
        UICoolTime cool = new GameObject("cool").AddComponent<UICoolTime>();
        cool.imgCooltime = new GameObject("img").AddComponent<Image>();

        // 4 of 10 seconds left fills 0.4; after 0.5 s the fill is 3.5 / 10 = 0.35.
        cool.StartCoolTime(10f, 4f);
        Assert.Equal(0.4f, cool.getCoolTimeValue, 3);

        UnityHost.Frames(1, 0.5f);
        Assert.Equal(0.35f, cool.getCoolTimeValue, 3);

        // Seven more half-seconds take the remaining 3.5 s to zero, which hides it.
        UnityHost.Frames(7, 0.5f);
        Assert.False(cool.isShow);
    }

    [Fact]
    public void TweenScaleReachesItsEndAndDragMovesByThePointerDelta()
    {
        TestWorld.Reset();
        GameObject obj = new GameObject("tween", typeof(RectTransform));

        // Scales from 1 to 2 over 0.5 s; 20 frames at 1/30 s is about 0.67 s, so it rests at
        // exactly 2.
        uTools.uTweenScale.Begin(obj, Vector3.one, new Vector3(2f, 2f, 2f), 0.5f);
        uTools.uDragObject drag = obj.AddComponent<uTools.uDragObject>();
        // With no target, the drag moves the object itself by the pointer delta.
        drag.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(30f, -10f) });
        TestWorld.Frames(20);

        Assert.Equal(new Vector3(2f, 2f, 2f), obj.transform.localScale);
        Assert.Equal(new Vector3(30f, -10f, 0f), obj.transform.localPosition);

        // Dragged by its handle, the target window moves and the handle stays.
        GameObject window = new GameObject("window", typeof(RectTransform));
        GameObject handle = new GameObject("handle", typeof(RectTransform));
        uTools.uDragObject byHandle = handle.AddComponent<uTools.uDragObject>();
        // With a target set, the drag moves the target and leaves the handle in place.
        byHandle.target = window.GetComponent<RectTransform>();
        byHandle.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(5f, 5f) });
        TestWorld.Frames(20);
        Assert.Equal(new Vector3(5f, 5f, 0f), window.transform.localPosition);
        Assert.Equal(Vector3.zero, handle.transform.localPosition);
    }

    // ---------------------------------------------------------------- rules

    [Fact]
    public void GiveGoldShowsOnlyAfterFiveCountedPlaysAndPaysOnce()
    {
        TestWorld.StartMain();
        MainDlg().Open();

        // Four counted plays keep the give-gold button hidden; five show it labelled with
        // GameDefine.giveGold.
        Data().SetPlayCount(4);
        MainDlg().Open();
        Assert.False(MainDlg().btnGiveGold_playcount.gameObject.activeSelf);

        Data().SetPlayCount(5);
        MainDlg().Open();
        Assert.True(MainDlg().btnGiveGold_playcount.gameObject.activeSelf);
        Assert.Equal(GameDefine.giveGold.ToString(), MainDlg().textGiveGold_playcount.text);

        // Claiming saves the gold, resets the play count to zero and hides the button.
        MainDlg().btnGiveGold_playcount.onClick.Invoke();
        Assert.Equal(GameDefine.giveGold, SavedGold());
        Assert.Equal(0, Data().getPlayCount);
        Assert.False(MainDlg().btnGiveGold_playcount.gameObject.activeSelf);
    }

    [Fact]
    public void RetryCostsTenGoldTimesTheResultOpeningsAndNeedsThatGold()
    {
        TestWorld.StartRun();
        UIResultDlg result = MonoSingletonBase<UIPlayDlg>.Instance.resultDlg;
        // Each Open raises the count the cost uses, so two openings price the retry at 10 ×
        // (current count + 2), 20 from a fresh count.
        int cost = 10 * (XcSingleton<GameInfoMgr>.Instance.getReStartCount + 2);
        result.Open();
        result.Open();
        Assert.Equal(cost.ToString(), result.txtReplayGold.text);

        // Sets gold to one short of the cost: the retry is refused and the dialog stays open.
        Data().AddGold(cost - 1 - Data().getGold);
        result.OnClickNext();
        Assert.True(result.isOpenDlg);

        // Six more makes cost + 5, so paying leaves exactly 5 and closes the dialog.
        Data().AddGold(6);
        result.OnClickNext();
        Assert.Equal(5L, Data().getGold);
        Assert.False(result.isOpenDlg);
    }

    [Theory]
    [InlineData(UIMsgBox.eBTN_TYPE.OK_BTN, false, true)]
    [InlineData(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, true, false)]
    public void MessageBoxShowsTheButtonsOfItsType(UIMsgBox.eBTN_TYPE _type, bool _okCancel, bool _center)
    {
        TestWorld.StartMain();
        bool isCancel = false;

        // OK_BTN shows only the centre button and OK_CANCEL_BTN only the OK and cancel pair;
        // invoking cancel runs its callback in both cases.
        UIMsgBox box = XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(_type, "t", "x", null, () => isCancel = true);

        Assert.Equal(_okCancel, box.btnOk.gameObject.activeSelf);
        Assert.Equal(_okCancel, box.btnCancel.gameObject.activeSelf);
        Assert.Equal(_center, box.btnCenterOk.gameObject.activeSelf);
        box.btnCancel.onClick.Invoke();
        Assert.True(isCancel);
    }
}
