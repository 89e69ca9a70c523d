/*
 * Drives the game one frame at a time through TestWorld and checks what the run leaves behind: the
 * logic state, the active scene, whether entities are alive, the saved game data and the dialog
 * widgets. Each test starts from a fresh run or from the main screen. It then pushes the game
 * forward by adding monsters or experience, setting positions or clicking buttons, and steps
 * frames until a condition holds. The helpers read the shared singletons on every access, so a
 * test always sees what the managers changed during the frames in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The run's logic: from the main menu to play, the joystick, death and result, the boss map, portals
/// and the mini map; then the spawn rules that they rest on.
/// </summary>
public class LogicTests
{
    /// <summary>
    /// Read through the singleton on each access, so no helper keeps a reference across frames or
    /// runs.
    /// </summary>
    static GameLogicMgr Logic
    {
        get { return XcSingleton<GameLogicMgr>.Instance; }
    }

    static GameData Data
    {
        // The run-wide saved data. Assertions about gold, score, play count and the boss list all
        // read it here.
        get { return XcSingleton<GameInfoMgr>.Instance.gameData; }
    }

    /// <summary>
    /// Checks the condition before each step, so a condition that is already true costs no frames.
    /// The final call decides the result, so a condition that turns true on the last allowed frame
    /// still passes. With _frames at 0 it only reports the current value. Example: with _frames 5
    /// and a condition that becomes true after frame 3, it runs three frames and returns true.
    /// </summary>
    static bool RunUntil(Func<bool> _done, int _frames)
    {
        for (int i = 0; i < _frames && !_done(); i++)
        {
            TestWorld.Frames(1);
        }
        return _done();
    }

    /// <summary>
    /// The index selects a row of the monster table and the size scales that monster. The entity is
    /// placed with no rotation and returned so a test can follow or delete it.
    /// </summary>
    static MonsterEntity AddMonster(int _index, float _size, Vector3 _pos)
    {
        MonsterData data = new MonsterData();
        data.tableIndex = _index;
        data.size = _size;
        return XcSingleton<EntityMgr>.Instance.AddMonsterEntity(data, _pos, Quaternion.identity);
    }

    /// <summary>
    /// A monster twice the player's size, beside it, bites it.
    /// </summary>
    static void BiteUntilResult()
    {
        UserEntity player = Logic.getPlayer;
        // The offset of one unit along x puts the monster next to the player from the first frame.
        AddMonster(12, player.getModel.getSize * 2f, player.getMover.getPos + new Vector3(1f, 0f, 0f));
        // Allows up to 300 frames for the bite to kill the player and for the logic to reach
        // result; if it doesn't, the calling test fails here.
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.result, 300));
    }

    static void StartBossRun()
    {
        // Starts from the main screen rather than a stage and opens the boss scene directly.
        TestWorld.StartMain();
        GameBaseMgr.Instance.OpenBossScene();
        Assert.True(RunUntil(() => Logic.isBossAppeared, 300));
    }

    static UIResultDlg ResultDlg
    {
        get { return MonoSingletonBase<UIPlayDlg>.Instance.resultDlg; }
    }

    #region the run
    [Fact]
    public void RunFromMainMenuReachesPlayWithPlayerAndMonsters()
    {
        TestWorld.StartRun();
        // The first monster in the entity manager shows that spawning has begun; 60 frames are
        // allowed for it.
        Assert.True(RunUntil(() => 0 < XcSingleton<EntityMgr>.Instance.getMonsterList.Count, 60));

        Assert.Equal(eLOGIC_STATE.play, Logic.getLogicMgr.getCurState);
        Assert.Equal(1, Logic.getMapRecord.index);
        Assert.Equal("Stage1", SceneManager.GetActiveScene().name);
        Assert.True(EntityBase.IsLife(Logic.getPlayer));
    }

    [Fact]
    public void JoystickDragMovesThePlayer()
    {
        TestWorld.StartRun();
        // Removing the monsters first means only the drag can move the player.
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        Vector3 before = Logic.getPlayer.getMover.getPos;

        // A drag of 300 along screen x over 15 steps. The player must move more than half a unit
        // in world x while z stays within 0.1, so horizontal screen input maps to world x.
        Example.Program.Drag(300f, 0f, 15);

        Vector3 after = Logic.getPlayer.getMover.getPos;
        Assert.True(after.x - before.x > 0.5f, "moved " + (after - before));
        Assert.True(Mathf.Abs(after.z - before.z) < 0.1f);
    }

    [Fact]
    public void NextRetriesForGoldKeepingTheLevelAndMenuRecordsTheResult()
    {
        TestWorld.StartRun();
        // Gold goes through the logic while the score is set on the data directly. After the death
        // the data holds 25 gold and the dialog offers a replay for "10".
        Logic.AddGold(25);
        Data.SetScore(7);
        BiteUntilResult();
        UserData userData = Logic.userData;
        Assert.False(EntityBase.IsLife(Logic.getPlayer));
        Assert.True(ResultDlg.isOpenDlg);
        Assert.Equal(25, Data.getGold);
        Assert.Equal("10", ResultDlg.txtReplayGold.text);

        TestWorld.Click("btnNext");
        // Next costs the price shown: 25 − 10 leaves 15.
        Assert.Equal(15, Data.getGold);
        Assert.True(RunUntil(() => EntityBase.IsLife(Logic.getPlayer) && Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 100));
        // The retry keeps the same UserData object, so the level carries over, while the run's own
        // gold counter starts again at 0.
        Assert.Same(userData, Logic.getPlayer.getUserData);
        Assert.Equal(0, Logic.getGold);

        BiteUntilResult();
        // The second death asks 20. With only 15 gold, Next takes nothing and the result dialog
        // stays open.
        Assert.Equal("20", ResultDlg.txtReplayGold.text);
        TestWorld.Click("btnNext");
        Assert.Equal(15, Data.getGold);
        Assert.True(ResultDlg.isOpenDlg);

        TestWorld.Click("btnMenu");
        // Going to the menu ends the run and counts one play. A fresh GameInfoMgr that loads from
        // storage must see the same best score, which shows it was written out. The system may
        // land on either main or select.
        Assert.Equal(1, Data.play_total_count);
        Assert.True(Data.getBestScore >= 7);
        Assert.Equal(Data.getScore, Data.getBestScore);
        GameInfoMgr saved = new GameInfoMgr();
        saved.LoadData();
        Assert.Equal(Data.getBestScore, saved.gameData.getBestScore);
        Assert.Contains(XcSingleton<GameSystemMgr>.Instance.getState, new[] { GameSystemMgr.eSTATE.main, GameSystemMgr.eSTATE.select });
    }

    [Fact]
    public void MenuSavesThePlayCountOfShortRuns()
    {
        TestWorld.StartRun();
        BiteUntilResult();
        TestWorld.Click("btnMenu");
        TestWorld.Click("btnStart");
        Assert.True(RunUntil(() => EntityBase.IsLife(Logic.getPlayer) && Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 100));
        BiteUntilResult();
        TestWorld.Click("btnMenu");

        GameInfoMgr saved = new GameInfoMgr();
        saved.LoadData();
        // Neither run scored, so the reloaded best score stays 0, yet both plays are counted.
        Assert.Equal(0, saved.gameData.getBestScore);
        Assert.Equal(2, saved.gameData.play_total_count);
    }

    [Fact]
    public void BossAppearsAndTheLogicGoesBossThenPlay()
    {
        StartBossRun();
        Assert.Equal("Boss", SceneManager.GetActiveScene().name);
        Assert.Equal(eLOGIC_STATE.boss, Logic.getLogicMgr.getCurState);
        MonsterEntity boss = Logic.getBossEntity as MonsterEntity;
        Assert.True(boss.isBoss);
        Assert.Equal(3.71f, boss.getModel.getOrgSize, 2);
        // Counted before the boss entrance, so the later check shows the boss's spawn added
        // monsters.
        int monsters = XcSingleton<EntityMgr>.Instance.getMonsterList.Count;

        bool cameraAtBoss = false;
        bool bossSpawned = false;
        Assert.True(RunUntil(() =>
        {
            // The camera position minus the CameraMgr offset is the point the camera centres on.
            // Only x and z are compared, each within 0.1.
            Vector3 delta = Camera.main.transform.position - MonoSingletonBase<CameraMgr>.Instance.offset - boss.getMover.getPos;
            // Both flags latch with |= because the camera's stop at the boss and the BOSS_SPAWN
            // state are passing moments; the loop ends only when the logic is back in play.
            cameraAtBoss |= Mathf.Abs(delta.x) < 0.1f && Mathf.Abs(delta.z) < 0.1f;
            bossSpawned |= boss.IsCurState(eENTITY_FSM.BOSS_SPAWN);
            return Logic.getLogicMgr.getCurState == eLOGIC_STATE.play;
        }, 300));

        Assert.True(cameraAtBoss);
        Assert.True(bossSpawned);
        Assert.True(XcSingleton<EntityMgr>.Instance.getMonsterList.Count > monsters);
        // Two more frames let the camera return to the player before its centre is compared.
        TestWorld.Frames(2);
        Vector3 back = Camera.main.transform.position - MonoSingletonBase<CameraMgr>.Instance.offset - Logic.getPlayer.getMover.getPos;
        Assert.True(back.magnitude < 0.1f);
    }

    [Fact]
    public void ALevelChangeOnTheBossMapShowsTheBossAgain()
    {
        StartBossRun();
        MonsterEntity firstBoss = Logic.getBossEntity as MonsterEntity;
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 300));

        // The 15 experience is expected to start a wave. On the boss map that wave leads back to
        // boss within 120 frames, with a new living boss that replaces the first.
        Logic.getPlayer.getUserData.expData.AddExp(15);
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.wave, 5));
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.boss, 120));
        Assert.True(RunUntil(() => EntityBase.IsLife(Logic.getBossEntity), 60));

        Assert.False(EntityBase.IsLife(firstBoss));
        Assert.Equal(eLOGIC_STATE.boss, Logic.getLogicMgr.getCurState);
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 300));
        // The replaced boss was not killed, so nothing is added to the boss list.
        Assert.Empty(Data.bossList);
    }

    [Fact]
    public void AKilledBossIsSavedInTheBossList()
    {
        StartBossRun();
        MonsterEntity boss = Logic.getBossEntity as MonsterEntity;

        // Setting DEATH directly skips combat, and two frames let the death be handled.
        boss.SetState(eENTITY_FSM.DEATH);
        TestWorld.Frames(2);

        Assert.Equal(new List<int> { 51 }, Data.bossList);
        Assert.True(null == Logic.getBossEntity);
        XcSingleton<GameInfoMgr>.Instance.LoadData();
        // The same list must come back after the shared info manager reloads from storage, so the
        // kill was saved.
        Assert.Equal(new List<int> { 51 }, XcSingleton<GameInfoMgr>.Instance.gameData.bossList);
    }

    [Fact]
    public void APortalOpensAnotherMapWithTheLevelKept()
    {
        TestWorld.StartRun();
        UserData userData = Logic.getPlayer.getUserData;
        // Levelling first and letting the wave finish means the portal is reached in play state.
        userData.expData.AddExp(15);
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.wave, 5));
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 120));

        ObjectData tree = new ObjectData();
        tree.tableIndex = 1;
        tree.size = 0.7f;
        // An object of table index 1 is placed on the player and monster 41 beside it. The test
        // then waits for Stage2 to be active with the player alive.
        XcSingleton<EntityMgr>.Instance.AddObjectEntity(tree, Logic.getPlayer.getMover.getPos, Quaternion.identity);
        AddMonster(41, 1.5f, Logic.getPlayer.getMover.getPos + new Vector3(1.5f, 0f, 0f));
        Assert.True(RunUntil(() => "Stage2" == SceneManager.GetActiveScene().name && EntityBase.IsLife(Logic.getPlayer), 300));

        Assert.Equal(2, Logic.getMapRecord.index);
        Assert.Same(userData, Logic.getPlayer.getUserData);
        // On map 2 the same UserData still reports level 2, the original size is 1.7, and the
        // carried object still has record index 1.
        Assert.Equal(2, Logic.getPlayer.getUserData.expData.getLevel);
        Assert.Equal(1.7f, Logic.getPlayer.getModel.getOrgSize, 2);
        Assert.Equal(1, Logic.getPlayer.getObjList.Find(o => null != o).getRecord.index);
    }

    [Fact]
    public void TheMiniMapMarksEachMonsterRecoloursOnALevelChangeAndPointsAtTheBoss()
    {
        StartBossRun();
        UIMiniMapDlg miniMap = MonoSingletonBase<UIPlayDlg>.Instance.miniMapDlg;
        // Counts every live clone of the miniMob prefab, so the marker count can be compared with
        // the monster count.
        Func<int> markers = () => UnityHost.AllObjects().Count((GameObject _obj) => _obj.name == "miniMob(Clone)");
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.play, 300));
        Logic.getPlayer.getMover.SetPos(new Vector3(-25f, 0f, 8f));
        // The monster is placed 6 units ahead of the player along z. Its marker is the mini map's
        // last child and starts red.
        MonsterEntity mob = AddMonster(12, 1.5f, new Vector3(-25f, 0f, 14f));
        Transform marker = miniMap.transform.GetChild(miniMap.transform.childCount - 1);
        Assert.Equal(Color.red, marker.GetComponent<Image>().color);
        TestWorld.Frames(1);

        Vector3 toBoss = Logic.getBossEntity.getMover.getPos - Logic.getPlayer.getMover.getPos;
        // The pointer to the boss is the player-to-boss vector in camera space, with x and z taken
        // as the map's x and y. It is normalised and scaled by ratio.x, so it sits on a ring of
        // that radius in the boss's direction.
        Vector3 local = Quaternion.Inverse(Camera.main.transform.rotation) * toBoss;
        Vector3 expected = new Vector3(local.x, local.z, 0f).normalized * miniMap.ratio.x;
        Assert.True(miniMap.imgPlayer.activeSelf);
        Assert.True((miniMap.imgPlayer.transform.localPosition - expected).magnitude < 0.001f);
        local = Quaternion.Inverse(Camera.main.transform.rotation) * (mob.getMover.getPos - Logic.getPlayer.getMover.getPos);
        // Monster markers are not normalised: the camera-space offset is scaled by 0.1, so a
        // monster farther away sits farther from the centre.
        Assert.True((marker.localPosition - new Vector3(local.x, local.z, 0f) * 0.1f).magnitude < 0.001f);
        Assert.Equal(XcSingleton<EntityMgr>.Instance.getMonsterList.Count, markers());

        // Deleting the monster must remove its marker within one frame.
        XcSingleton<EntityMgr>.Instance.DeleteEntity(mob);
        TestWorld.Frames(1);
        Assert.Equal(XcSingleton<EntityMgr>.Instance.getMonsterList.Count, markers());

        // With the boss one unit away, the boss pointer is expected to be hidden.
        Logic.getPlayer.getMover.SetPos(Logic.getBossEntity.getMover.getPos + new Vector3(1f, 0f, 0f));
        TestWorld.Frames(1);
        Assert.False(miniMap.imgPlayer.activeSelf);

        Logic.getPlayer.getMover.SetPos(new Vector3(-25f, 0f, 8f));
        AddMonster(12, 1.5f, new Vector3(-25f, 0f, 14f));
        marker = miniMap.transform.GetChild(miniMap.transform.childCount - 1);
        // The player grows to size 2 and gains a level. After one frame the marker of the same
        // 1.5-size monster has turned from red to white.
        Logic.getPlayer.getModel.SetOrgSize(2f);
        Logic.getPlayer.getUserData.expData.AddExp(15);
        TestWorld.Frames(1);
        Assert.Equal(Color.white, marker.GetComponent<Image>().color);
    }
    #endregion // the run

    #region rules
    [Fact]
    public void AfterFiveRestartsTheResultReturnsToMainByItself()
    {
        TestWorld.StartRun();
        // With five restarts already counted, the result hides both Next and Menu. After 70 frames
        // it has closed by itself, main is open, and the play has been counted once.
        XcSingleton<GameInfoMgr>.Instance.getReStartCount = 5;

        BiteUntilResult();
        Assert.False(ResultDlg.btnNext.gameObject.activeSelf);
        Assert.False(ResultDlg.btnMenu.gameObject.activeSelf);
        TestWorld.Frames(70);

        Assert.Equal(GameSystemMgr.eSTATE.main, XcSingleton<GameSystemMgr>.Instance.getState);
        Assert.True(MonoSingletonBase<GameBaseSystem>.Instance.mainDlg.isOpenDlg);
        Assert.Equal(1, Data.play_total_count);
    }

    [Fact]
    public void PortalMapChoiceSkipsTheSelectedAndBossMaps()
    {
        TestWorld.StartMain();
        // Repeated ten times, so a random choice would show up if the selected map or the boss map
        // could ever be drawn.
        for (int i = 0; i < 10; i++)
        {
            XcSingleton<GameSystemMgr>.Instance.SetPortal();
            Assert.Equal(2, Logic.getMapRecord.index);
        }
        XcSingleton<GameSystemMgr>.Instance.SetBossPortal();
        Assert.Equal(GameBaseMgr.BOSS_MAP_IDX, Logic.getMapRecord.index);
    }

    [Fact]
    public void BossMinionsDieAfter25Seconds()
    {
        StartBossRun();
        // The player is sent to a far corner so neither monster reaches it.
        Logic.getPlayer.getMover.SetPos(new Vector3(-40f, 0f, -40f));
        MonsterEntity minion = AddMonster(11, 1f, new Vector3(20f, 0f, -20f));
        // Only the flagged minion should expire: 96 frames of 0.25 s make 24 s and it lives, 8
        // more make 26 s and it is gone. The unflagged twin at the same spot survives.
        minion.isBossSpawn = true;
        MonsterEntity other = AddMonster(11, 1f, new Vector3(20f, 0f, -20f));

        UnityHost.Frames(96, 0.25f);
        Assert.True(EntityBase.IsLife(minion));
        UnityHost.Frames(8, 0.25f);

        Assert.False(EntityBase.IsLife(minion));
        Assert.True(EntityBase.IsLife(other));
    }

    [Fact]
    public void OnTheBossMapOtherSlotsWaitForTheBossToGo()
    {
        StartBossRun();
        Logic.getPlayer.getMover.SetPos(new Vector3(-40f, 0f, -40f));
        List<SpawnData> slots = MonoSingletonBase<SpawnManager>.Instance.stageSpawn.getSpawnRecord.spawnList;
        Predicate<SpawnData> filled = s => !s.isBoss && null != s.spawnEntity;

        // The boss is alive and the player far away, so no non-boss slot may fill in 150 frames.
        TestWorld.Frames(150);
        Assert.False(slots.Exists(filled));

        Logic.getBossEntity.SetState(eENTITY_FSM.DEATH);
        // Once the boss dies, other slots fill within 200 frames and the boss reference clears,
        // but isBossAppeared stays true.
        Assert.True(RunUntil(() => slots.Exists(filled), 200));
        Assert.True(null == Logic.getBossEntity);
        Assert.True(Logic.isBossAppeared);
    }

    [Fact]
    public void SlotLocksCountOnlyAboveLevelOne()
    {
        TestWorld.StartRun();
        List<SpawnData> slots = MonoSingletonBase<SpawnManager>.Instance.stageSpawn.getSpawnRecord.spawnList;
        // Keeps only slots within 8 units, then locks each one with an appear time of 0.
        slots.RemoveAll(s => s.pos.magnitude > 8f);
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        slots.ForEach(s => { s.isLock = true; s.appearTime = 0f; });
        // At level 1 the locked slots still fill, all within 10 frames.
        Assert.True(RunUntil(() => slots.TrueForAll(s => null != s.spawnEntity), 10));

        Logic.getPlayer.getUserData.expData.AddExp(15);
        Assert.True(RunUntil(() => Logic.getLogicMgr.getCurState == eLOGIC_STATE.play && Logic.getWaveIdx == 1, 150));
        // Five frames let the new wave's own spawns settle before the clear.
        TestWorld.Frames(5);
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        // spawnEntity is cleared by hand so the final check sees only new spawns. At level 2 the
        // locks must keep every slot empty for 10 frames.
        slots.ForEach(s => { s.isLock = true; s.spawnEntity = null; });
        TestWorld.Frames(10);

        Assert.True(slots.TrueForAll(s => null == s.spawnEntity));
    }

    [Fact]
    public void StageSlotSizesFollowTheCategoryAndLevel()
    {
        TestWorld.StartRun();
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        SpawnRecord record = MonoSingletonBase<SpawnManager>.Instance.stageSpawn.getSpawnRecord;
        record.spawnList.Clear();
        // Eleven slots on a ring of radius 6, 30° apart, drawn from these entity groups, all
        // flagged to appear at once.
        int[] groups = { 1, 1, 1, 1, 2, 2, 2, 2, 3, 4, 6 };
        for (int i = 0; i < groups.Length; i++)
        {
            SpawnData slot = new SpawnData();
            slot.entityIdx = groups[i];
            slot.pos = Quaternion.AngleAxis(i * 30f, Vector3.up) * new Vector3(6f, 0f, 0f);
            slot.isAppearTime = true;
            record.spawnList.Add(slot);
        }
        Assert.True(RunUntil(() => record.spawnList.TrueForAll(s => null != s.spawnEntity), 10));

        foreach (SpawnData slot in record.spawnList)
        {
            float size = slot.spawnEntity.getModel.getOrgSize;
            MonsterRecord mob = slot.spawnEntity.getRecord as MonsterRecord;
            if (null == mob)
            {
                // An entity without a MonsterRecord is expected at size 0.7.
                Assert.Equal(0.7f, size, 3);
                continue;
            }
            switch (mob.mob_cat)
            {
                case eMOB_CAT.gold:
                case eMOB_CAT.item:
                case eMOB_CAT.peach:
                    Assert.Equal(0.65f, size, 3);
                    break;
                case eMOB_CAT.gold_change:
                    Assert.Equal(0.7f, size, 3);
                    break;
                case eMOB_CAT.trap:
                case eMOB_CAT.portal:
                    Assert.Equal(mob.scale, size, 3);
                    break;
                default:
                    // Any other category must be 0.7 or 1.3. Rounding to hundredths keeps float
                    // error from failing the match.
                    Assert.Contains(Mathf.Round(size * 100f), new[] { 70f, 130f });
                    break;
            }
        }
    }
    #endregion // rules
}
