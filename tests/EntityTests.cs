/*
 * Drives real entities through engine frames and checks eating, biting, state changes, mover
 * arrival, the monsters' target choice and distance culling. StartQuietRun starts a run, pauses
 * SpawnManager and clears its monsters, so only the monsters a test places exist. AddMonster takes
 * the first monster-table row of a category and sizes and places it relative to the player.
 * Results are read after TestWorld.Frames through the EntityMgr, GameLogicMgr and GameInfoMgr
 * singletons.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Entities: eating, biting, their states, movers, the monsters' target choice and culling. Each
/// test starts a run, stops the spawners and clears the spawned monsters, then places its own.
/// </summary>
public class EntityTests
{
    /// <summary>
    /// A test state that counts the mover's stop messages.
    /// </summary>
    class ProbeFsm : BaseFsm
    {
        /// <summary>
        /// Counts only MOVE_STOP_RESULT messages; every other message is ignored.
        /// </summary>
        public int stopCount = 0;

        public override void SetMsg(MsgBase _msg)
        {
            if (eMSG_TYPE.MOVE_STOP_RESULT == _msg.msgType)
            {
                stopCount++;
            }
        }
    }

    static UserEntity StartQuietRun()
    {
        TestWorld.StartRun();
        MonoSingletonBase<SpawnManager>.Instance.SetPause(true);
        XcSingleton<EntityMgr>.Instance.MonsterClear();
        return XcSingleton<GameLogicMgr>.Instance.getPlayer;
    }

    /// <summary>
    /// Gives the first MONSTER row of the category in table order, or null; with null, AddMonster
    /// throws when it reads .index.
    /// </summary>
    static MonsterRecord FindMonster(eMOB_CAT _cat)
    {
        foreach (KeyValuePair<int, MonsterRecord> KVP in XcSingleton<TableMgr>.Instance.monsterTable.getRecordList)
        {
            if (eENTITY_TYPE.MONSTER == KVP.Value.entityType && _cat == KVP.Value.mob_cat)
            {
                return KVP.Value;
            }
        }
        return null;
    }

    static MonsterEntity AddMonster(eMOB_CAT _cat, float _size, Vector3 _pos)
    {
        MonsterData data = new MonsterData();
        data.tableIndex = FindMonster(_cat).index;
        data.size = _size;
        return XcSingleton<EntityMgr>.Instance.AddMonsterEntity(data, _pos, Quaternion.identity);
    }

    /// <summary>
    /// Offsets along x only, so a negative _x places the monster on the other side of the player.
    /// </summary>
    static Vector3 Near(UserEntity _player, float _x)
    {
        return _player.getMover.getPos + new Vector3(_x, 0f, 0f);
    }

    [Fact]
    public void EatingASmallerMonsterRaisesScoreAndExperience()
    {
        UserEntity player = StartQuietRun();
        GameData gameData = XcSingleton<GameInfoMgr>.Instance.gameData;
        long score = gameData.getScore;
        float exp = player.getUserData.expData.getExp;

        // Half the player's size and 0.5 away, close enough that one frame lets the player eat it;
        // score and exp must grow by exactly the record's values.
        MonsterEntity mob = AddMonster(eMOB_CAT.normal, player.getModel.getSize * 0.5f, Near(player, 0.5f));
        TestWorld.Frames(1);

        Assert.True(mob.IsCurState(eENTITY_FSM.DEATH));
        Assert.Equal(score + mob.getRecord.score, gameData.getScore);
        Assert.Equal(exp + mob.getRecord.exp, player.getUserData.expData.getExp);
    }

    [Fact]
    public void ABiggerMonsterBiteDeletesThePlayer()
    {
        UserEntity player = StartQuietRun();
        MonsterEntity mob = AddMonster(eMOB_CAT.normal, player.getModel.getSize * 2f, Near(player, 1.5f));

        // Runs at most 120 frames and stops at the frame the player dies. The player and the
        // game-over result state appear only after two more frames.
        for (int i = 0; i < 120 && EntityBase.IsLife(player); i++)
        {
            TestWorld.Frames(1);
        }

        Assert.False(EntityBase.IsLife(player));
        Assert.True(EntityBase.IsLife(mob));
        TestWorld.Frames(2);
        Assert.True(null == XcSingleton<GameLogicMgr>.Instance.getPlayer);
        Assert.Equal(eLOGIC_STATE.result, XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState);
    }

    [Fact]
    public void NothingBiggerIsEatenAndGoldPickupsGiveGold()
    {
        UserEntity player = StartQuietRun();
        GameData gameData = XcSingleton<GameInfoMgr>.Instance.gameData;
        long gold = XcSingleton<GameLogicMgr>.Instance.getGold;
        int eatGold = gameData.eat_gold;

        // The gold pickup 1.5 times the player's size survives; the half-size one is eaten, adds
        // its record's gold and raises eat_gold by one.
        MonsterEntity bigGold = AddMonster(eMOB_CAT.gold, player.getModel.getSize * 1.5f, Near(player, 0.5f));
        MonsterEntity smallGold = AddMonster(eMOB_CAT.gold, player.getModel.getSize * 0.5f, Near(player, -0.5f));
        TestWorld.Frames(1);

        Assert.True(EntityBase.IsLife(bigGold));
        Assert.False(EntityBase.IsLife(smallGold));
        Assert.Equal(gold + smallGold.getRecord.gold, XcSingleton<GameLogicMgr>.Instance.getGold);
        Assert.Equal(eatGold + 1, gameData.eat_gold);
    }

    [Fact]
    public void AnEatenObjectLeavesTheStageIntoTheObjectList()
    {
        UserEntity player = StartQuietRun();
        ObjectData data = new ObjectData();
        data.tableIndex = 1;
        data.size = player.getModel.getSize * 0.5f;
        // When eaten, an object is moved into the player's object list, leaves EntityMgr's list,
        // is deactivated and is no longer alive.
        ObjectEntity obj = XcSingleton<EntityMgr>.Instance.AddObjectEntity(data, Near(player, 0.5f), Quaternion.identity);
        TestWorld.Frames(1);

        Assert.Contains(obj, player.getObjList);
        Assert.DoesNotContain(obj, XcSingleton<EntityMgr>.Instance.getObjectList.Values);
        Assert.False(obj.gameObject.activeSelf);
        Assert.False(EntityBase.IsLife(obj));
    }

    [Fact]
    public void ExperienceSetsTheLevelAndTheLevelTheSize()
    {
        UserEntity player = StartQuietRun();
        LevelRecord level1 = XcSingleton<TableMgr>.Instance.levelTable.GetRecord(1);
        MonsterEntity mob = AddMonster(eMOB_CAT.normal, player.getModel.getSize * 0.5f, Near(player, 0.5f));
        // Sets exp so eating this mob lands exactly on level 1's threshold, e.g. threshold 10 and
        // mob exp 3 gives AddExp(7). After the meal, the player's size must equal the level 2
        // row's size.
        player.getUserData.expData.AddExp(level1.exp - mob.getRecord.exp);
        Assert.Equal(1, player.getUserData.expData.getLevel);

        TestWorld.Frames(1);

        Assert.Equal(2, player.getUserData.expData.getLevel);
        Assert.Equal(XcSingleton<TableMgr>.Instance.levelTable.GetRecord(2).size, player.getModel.getSize);
    }

    [Fact]
    public void AnEntityEntersOnlyItsRegisteredStates()
    {
        UserEntity player = StartQuietRun();
        // Placed 8 units away so the player does not interact with it while its states are
        // switched by hand.
        MonsterEntity mob = AddMonster(eMOB_CAT.normal, 1f, Near(player, 8f));

        mob.getMover.SetMove(Near(player, 4f));
        mob.SetState(eENTITY_FSM.RUN);
        Assert.True(mob.IsCurState(eENTITY_FSM.RUN));
        Assert.False(mob.getMover.getMover.isStop);

        // Idle stops the mover on entry; a monster has no STUN state, so that one is not entered.
        mob.SetState(eENTITY_FSM.IDLE);
        Assert.True(mob.getMover.getMover.isStop);
        mob.SetState(eENTITY_FSM.STUN);
        Assert.True(mob.IsCurState(eENTITY_FSM.IDLE));
        // Hit with HP left, it goes back to IDLE (with none left it dies: the debug kill test).
        mob.SetState(eENTITY_FSM.BE_HIT);
        // With HP left, BE_HIT returns to IDLE within one frame.
        TestWorld.Frames(1);
        Assert.True(mob.IsCurState(eENTITY_FSM.IDLE));

        // The player has no DEATH state.
        player.SetState(eENTITY_FSM.DEATH);
        // SetState(DEATH) is ignored for the player, so the player stays alive.
        Assert.True(EntityBase.IsLife(player));
    }

    [Fact]
    public void TheMoverStopsOnArrivalAndTellsTheState()
    {
        UserEntity player = StartQuietRun();
        MonsterEntity mob = AddMonster(eMOB_CAT.normal, 0.5f, Near(player, 6f));
        ProbeFsm probe = new ProbeFsm();
        // Registers the probe under the TRAP slot and enters it, so it is the current state and
        // receives the mover's messages.
        mob.getFsmMgr.AddFsm(eENTITY_FSM.TRAP, probe);
        mob.SetState(eENTITY_FSM.TRAP);

        // The target lies half of moveSpeed away along z; the test expects no arrival after 10
        // frames and exactly one stop message by 20.
        Vector3 target = mob.getMover.getPos + new Vector3(0f, 0f, mob.getRecord.moveSpeed * 0.5f);
        mob.getMover.SetMove(target);
        TestWorld.Frames(10);
        Assert.Equal(0, probe.stopCount);
        TestWorld.Frames(10);

        Assert.Equal(1, probe.stopCount);
        Assert.True(mob.getMover.getMover.isStop);
        Assert.True(MathUtil.GetDistance(target, mob.getMover.getPos) < 0.001f);

        // An explicit stop sends nothing.
        mob.getMover.SetMove(Near(player, 12f));
        TestWorld.Frames(2);
        // Stop called by hand sends no MOVE_STOP_RESULT, so the count stays at 1.
        mob.getMover.Stop();
        TestWorld.Frames(2);
        Assert.Equal(1, probe.stopCount);
    }

    [Fact]
    public void AMonsterBitesOnlyWhatIsSmallerAndPickupsNever()
    {
        UserEntity player = StartQuietRun();
        float size = player.getModel.getSize;
        MonsterEntity big = AddMonster(eMOB_CAT.normal, size * 2f, Near(player, 1.5f));
        MonsterEntity small = AddMonster(eMOB_CAT.normal, size * 0.9f, Near(player, 6f));
        MonsterEntity gold = AddMonster(eMOB_CAT.gold, size * 2f, Near(player, -1f));
        MonsterEntity trap = AddMonster(eMOB_CAT.trap, size * 0.5f, Near(player, 8f));

        AiTargetHit_Monster aiBig = new AiTargetHit_Monster(big);
        AiTargetHit_Monster aiSmall = new AiTargetHit_Monster(small);
        AiTargetHit_Monster aiGold = new AiTargetHit_Monster(gold);
        AiTargetHit_Monster aiTrap = new AiTargetHit_Monster(trap);
        // Only a bigger monster bites, and a gold pickup never does, even at twice the size. A
        // trap bites even at half the player's size.
        Assert.True(aiBig.IsBite(player));
        Assert.False(aiSmall.IsBite(player));
        Assert.False(aiGold.IsBite(player));
        Assert.True(aiTrap.IsBite(player));

        aiBig.AddTargetList(eENTITY_TYPE.USER);
        aiGold.AddTargetList(eENTITY_TYPE.USER);
        // With the player in its target list, the big monster goes to READY_HIT aimed at the
        // player, while the gold pickup stays IDLE.
        aiBig.Update();
        aiGold.Update();
        Assert.True(big.IsCurState(eENTITY_FSM.READY_HIT));
        Assert.Same(player, big.getEntityAttack.getTargetEntity);
        Assert.True(gold.IsCurState(eENTITY_FSM.IDLE));

        // A pickup put into READY_HIT by hand goes back to IDLE.
        gold.getEntityAttack.SetTargetEntity(player);
        // A gold pickup forced into READY_HIT leaves it, and is in neither READY_HIT nor HIT,
        // after one frame.
        gold.SetState(eENTITY_FSM.READY_HIT);
        TestWorld.Frames(1);
        Assert.False(gold.IsCurState(eENTITY_FSM.READY_HIT) || gold.IsCurState(eENTITY_FSM.HIT));
    }

    [Fact]
    public void SpawnManagerCullsMonstersBeyondEighteenPlayerSizes()
    {
        UserEntity player = StartQuietRun();
        // The cull distance is 18 times the player's original size, counting that size as at least
        // 1; e.g. size 0.5 gives 18 units. The monsters sit 2 units inside and 2 units outside
        // that distance.
        float distance = System.Math.Max(1f, player.getModel.getOrgSize) * 18f;
        MonsterEntity near = AddMonster(eMOB_CAT.normal, 0.5f, Near(player, distance - 2f));
        MonsterEntity far = AddMonster(eMOB_CAT.normal, 0.5f, Near(player, distance + 2f));
        TestWorld.Frames(2);

        Assert.Contains(near, XcSingleton<EntityMgr>.Instance.getMonsterList.Values);
        Assert.DoesNotContain(far, XcSingleton<EntityMgr>.Instance.getMonsterList.Values);
    }
}
