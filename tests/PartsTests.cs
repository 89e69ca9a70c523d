/*
 * Tries the game's smaller parts one at a time: missiles and blasts, damage text, a moving
 * platform, merging equipment meshes, scene table storage, the lifetimes of effects and sounds,
 * input, damage rules, a curve mover and object pooling. Prefabs are made on demand through
 * UnityHost's registry, and live objects are found through UnityHost.AllObjects, so each test
 * builds only what it needs after TestWorld.Reset or a started run. The rule tests call the
 * calculators directly with fixed numbers; the rest step frames and read back transforms,
 * components and counts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Weapons, effects, sounds, equipment parts, damage numbers, movers, pooling and input.
/// </summary>
public class PartsTests
{
    static GameObject Prefab(string _path, params System.Type[] _components)
    {
        // Registers a factory for an empty GameObject named after the path and carrying the given
        // components, then loads it through Resources.Load so that code asking for that path finds
        // it.
        UnityHost.RegisterPrefab(_path, () => new GameObject(_path, _components));
        return Resources.Load<GameObject>(_path);
    }

    static T[] Live<T>() where T : Component
    {
        // Takes one T from each live object and skips objects that have none.
        return UnityHost.AllObjects().Select(_obj => _obj.GetComponent<T>()).Where(_comp => null != _comp).ToArray();
    }

    static ItemRecord EquipRecord(eEQUIP _slot, string _strPath)
    {
        // Builds the fields as a table row would give them. The texture path is the mesh path with
        // _tex appended, and the icon is empty.
        return new ItemRecord(new Dictionary<string, string> {
            { "index", "1" }, { "nameIdx", "1" }, { "itemType", "equip" }, { "itemSubType", _slot.ToString() },
            { "iconImg", "" }, { "strPath", _strPath }, { "texPath", _strPath + "_tex" } });
    }

    // ---------------------------------------------------------------- the parts at work

    [Fact]
    public void MissileFliesToTheOwnersTargetBlastsAndIsGone()
    {
        TestWorld.StartRun();
        // Steps up to 300 frames until some monster is alive, then pauses the logic before the
        // missile is fired.
        for (int i = 0; i < 300 && !XcSingleton<EntityMgr>.Instance.getMonsterList.Values.Any(EntityBase.IsLife); i++)
        {
            TestWorld.Frames(1);
        }
        XcSingleton<GameLogicMgr>.Instance.SetPause(true);
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        MonsterEntity target = XcSingleton<EntityMgr>.Instance.getMonsterList.Values.First(EntityBase.IsLife);
        // Gives the target a collider for the missile's own sphere collider to meet.
        target.gameObject.AddComponent<SphereCollider>();
        player.getEntityAttack.SetTargetEntity(target);
        Prefab("Effect/missile", typeof(SphereCollider));
        Prefab("Effect/blast");
        MissileActionData action = new MissileActionData(ActionData.eACTION_TYPE.EFFECT) { strPath = "Effect/missile", speed = 40f };
        // The blast list holds a sound and an effect, and both must be live after the impact.
        action.blastList.Add(new ActionData(ActionData.eACTION_TYPE.SOUND) { strPath = "Sound/blast" });
        action.blastList.Add(new ActionData(ActionData.eACTION_TYPE.EFFECT) { strPath = "Effect/blast" });

        WeaponBase missile = XcSingleton<WeaponMgr>.Instance.CreateMissile(player, action, target.transform.position);
        // The missile starts at the player's eat dummy, not at the player's origin.
        Assert.Equal(player.getModel.GetDummy(eDUMMY.eat).position, missile.transform.position);
        // Unity's overloaded null check turns true once the missile is destroyed, which ends the
        // loop.
        for (int i = 0; i < 300 && null != missile; i++)
        {
            TestWorld.Frames(1);
        }

        Assert.True(null == missile);
        Assert.Contains(Live<EffectData>(), _effect => _effect.name.StartsWith("Effect/blast"));
        Assert.Contains(Live<Sound>(), _sound => _sound.sound_name == "Sound/blast");
    }

    [Fact]
    public void DamageNumbersMergeWhileWaitingShowOnePerHudTimeAndHide()
    {
        TestWorld.StartRun();
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        UIPanelObject panel = UIPanelObject.CreateInstance(player);
        PanelDamageDataMgr numbers = new PanelDamageDataMgr(panel);

        // Damage entries added before an update merge: 30 + 45 show as a single "75", while the
        // heal of 5 waits for its turn.
        numbers.Add(player, UIPanelMgr.eTEXT_STATE.damage, 30);
        numbers.Add(player, UIPanelMgr.eTEXT_STATE.damage, 45);
        numbers.Add(player, UIPanelMgr.eTEXT_STATE.heal, 5);
        numbers.Update();
        numbers.Update();

        UIPanelText[] texts = panel.GetComponentsInChildren<UIPanelText>(true);
        Assert.Equal("75", Assert.Single(texts).textShow.text);
        Assert.True(texts[0].gameObject.activeSelf);

        // After twenty frames the heal has its own text, one text per HUD interval. Forty more
        // frames hide both.
        for (int i = 0; i < 20; i++)
        {
            TestWorld.Frames(1);
            numbers.Update();
        }
        texts = panel.GetComponentsInChildren<UIPanelText>(true);
        Assert.Equal(new[] { "75", "5" }, texts.Select(_text => _text.textShow.text));

        TestWorld.Frames(40);
        Assert.All(texts, _text => Assert.False(_text.gameObject.activeSelf));
    }

    [Fact]
    public void PlatformGoesWaitsComesBackAndHoldsWhilePaused()
    {
        TestWorld.Reset();
        // Configured while inactive, so the target, speed and loop are set before the component
        // first runs.
        GameObject obj = new GameObject("platform");
        obj.SetActive(false);
        TargetActioin platform = obj.AddComponent<TargetActioin>();
        platform.targetPos = new Vector3(0f, 0f, 10f);
        platform.speed = 10f;
        platform.loop = true;
        obj.SetActive(true);

        TestWorld.Frames(32);
        Assert.Equal(10f, obj.transform.localPosition.z, 3);

        // Pausing for 90 frames must hold the platform at the far end. After unpausing, 45 frames
        // find it on the way back and 30 more find it at 0.
        XcSingleton<GameLogicMgr>.Instance.SetPause(true);
        TestWorld.Frames(90);
        Assert.Equal(10f, obj.transform.localPosition.z, 3);

        XcSingleton<GameLogicMgr>.Instance.SetPause(false);
        TestWorld.Frames(45);
        Assert.InRange(obj.transform.localPosition.z, 1f, 9f);
        TestWorld.Frames(30);
        Assert.Equal(0f, obj.transform.localPosition.z, 3);
    }

    [Fact]
    public void EquippedPartsAreMergedIntoTheCharactersMeshOnItsOwnBones()
    {
        TestWorld.Reset();
        GameObject body = new GameObject("character");
        Transform hip = new GameObject("hip").transform;
        hip.SetParent(body.transform);
        // The character has its own hip bone and skinned mesh; each part prefab brings a separate
        // hip bone and mesh.
        SkinnedMeshRenderer skin = new GameObject("skin").AddComponent<SkinnedMeshRenderer>();
        skin.transform.SetParent(body.transform);
        foreach (string path in new[] { "Parts/head", "Parts/body" })
        {
            UnityHost.RegisterPrefab(path, () => {
                GameObject part = new GameObject(path);
                Transform bone = new GameObject("hip").transform;
                bone.SetParent(part.transform);
                SkinnedMeshRenderer partSkin = part.AddComponent<SkinnedMeshRenderer>();
                partSkin.sharedMesh = new Mesh();
                partSkin.bones = new[] { bone };
                return part;
            });
        }
        Mesh asset = new Mesh();
        skin.sharedMesh = asset;
        EntityModelSkinParts parts = new EntityModelSkinParts(body.AddComponent<UserEntity>());

        // The merge is checked only after ResetItems.
        Assert.True(parts.SetItem(new Item(EquipRecord(eEQUIP.head, "Parts/head"))));
        Assert.True(parts.SetItem(new Item(EquipRecord(eEQUIP.body, "Parts/body"))));
        parts.ResetItems();

        // One submesh per part, both bound by name to the character's own hip instead of the part
        // bones. Each material has _MainTex set from the texture path.
        Assert.Equal(2, skin.sharedMesh.subMeshCount);
        Assert.Equal(1, asset.subMeshCount);   // the shared asset is left as it was
        Assert.Equal(new[] { hip, hip }, skin.bones);
        Assert.Equal(2, skin.materials.Length);
        Assert.All(skin.materials, _mat => Assert.NotNull(_mat.GetTexture("_MainTex")));
    }

    [Fact]
    public void SceneTableWrittenAndReadBackGivesTheSameRecords()
    {
        SceneTable table = new SceneTable("Table/no_such_scene_table");
        SceneRecord record = new SceneRecord { index = "intro" };
        record.m_beginActionList.Add(new SceneStateChange_ActionFsm(eACTION_FSM.scene_state_change) { changeFsmState = "main" });
        record.m_updateActionList.Add(new UIDlgState_ActionFsm(eACTION_FSM.ui_dlg_state) { actionEvent = UIDlgState_ActionFsm.eACTION_EVENT.CLOSE });
        table.SetRecord(record);
        MemoryStream stream = new MemoryStream();
        // A record with one begin action and one update action is written to memory, then read
        // back by a second table.
        table.WriteDataDelegate(new BinaryWriter(stream));

        SceneTable read = new SceneTable("Table/no_such_scene_table");
        // Rewinds so the reader starts at the first byte written.
        stream.Position = 0;
        read.ReadDataDelegate(new BinaryReader(stream));

        SceneRecord back = read.GetRecord("intro");
        Assert.Equal("main", ((SceneStateChange_ActionFsm)Assert.Single(back.m_beginActionList)).changeFsmState);
        Assert.Equal(UIDlgState_ActionFsm.eACTION_EVENT.CLOSE, ((UIDlgState_ActionFsm)Assert.Single(back.m_updateActionList)).actionEvent);
        Assert.Empty(back.m_endActionList);
        // Reading must stop exactly at the end of the stream, with no bytes left over.
        Assert.Equal(stream.Length, stream.Position);
    }

    [Fact]
    public void OnceEffectRemovesItselfAfterItsLifeAndLoopingOneUntilDeleted()
    {
        TestWorld.Reset();
        Prefab("Effect/spark");
        // A size of 2 shows as a scale of 2 on every axis.
        EffectData once = XcSingleton<EffectMgr>.Instance.PlayEffect(Vector3.one, Quaternion.identity, "Effect/spark", 2f, WrapMode.Once);
        EffectData loop = XcSingleton<EffectMgr>.Instance.PlayEffect(Vector3.zero, Quaternion.identity, "Effect/spark", 1f, WrapMode.Loop);
        Assert.Equal(new Vector3(2f, 2f, 2f), once.transform.localScale);

        // The once effect is gone within 40 frames, while the looping one stays until it is
        // deleted by its index.
        TestWorld.Frames(40);
        Assert.True(null == once);
        Assert.False(null == loop);

        loop.SetPos(Vector3.up);
        Assert.Equal(Vector3.up, loop.transform.position);
        XcSingleton<EffectMgr>.Instance.DeleteEffect(loop.getIdx);
        // A frame passes after the delete, because Unity's Destroy only takes effect at the end of
        // the frame.
        TestWorld.Frames(1);
        Assert.True(null == loop);
    }

    [Fact]
    public void SoundsReuseAFinishedPlayerAndStopBgmStopsTheLoops()
    {
        TestWorld.Reset();
        XcSingleton<SoundMgr>.Instance.PlaySound("Sound/bgm", Vector3.zero, WrapMode.Loop);
        XcSingleton<SoundMgr>.Instance.PlayBtnSound();
        // After 40 frames the button sound has finished while the bgm loop is still active.
        TestWorld.Frames(40);
        Sound[] sounds = Live<Sound>();
        Assert.Equal(2, sounds.Length);
        Assert.True(sounds.Single(_sound => _sound.sound_name == "Sound/bgm").gameObject.activeSelf);

        // A second button sound reuses the finished player, so there are still two Sound objects.
        // StopBGM deactivates the loop.
        XcSingleton<SoundMgr>.Instance.PlayBtnSound();
        XcSingleton<SoundMgr>.Instance.StopBGM();
        TestWorld.Frames(1);

        Assert.Equal(2, Live<Sound>().Length);
        Assert.False(sounds.Single(_sound => _sound.sound_name == "Sound/bgm").gameObject.activeSelf);
    }

    [Fact]
    public void InputReachesItsListenersFromTouchesAndTheMouse()
    {
        TestWorld.StartMain();
        List<InputMgr.eINPUT_EVENT> events = new List<InputMgr.eINPUT_EVENT>();
        XcSingleton<InputMgr>.Instance.AddMsgInputUpdate(_data => events.Add(_data.input_event));

        // Touch down, then touch up. Then, with no touches, the platform is set to Windows and the
        // left mouse button is held for two frames: the frame it goes down gives DOWN and the next
        // frame gives MOVE.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(10f, 10f) });
        TestWorld.Frames(1);
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(10f, 10f) });
        TestWorld.Frames(1);
        Input.SetTouches();
        Application.platform = RuntimePlatform.WindowsPlayer;
        Input.SetMouseButton(0, true);
        TestWorld.Frames(2);
        // Set back to Android once the mouse frames have run.
        Application.platform = RuntimePlatform.Android;

        Assert.Equal(new[] { InputMgr.eINPUT_EVENT.DOWN, InputMgr.eINPUT_EVENT.UP, InputMgr.eINPUT_EVENT.DOWN, InputMgr.eINPUT_EVENT.MOVE }, events);
    }

    [Fact]
    public void ScreenTouchSendsTheDragOfEachFrame()
    {
        TestWorld.Reset();
        UIScreenTouch touch = new GameObject("touch").AddComponent<UIScreenTouch>();
        List<Vector3> moves = new List<Vector3>();
        touch.touchEventList.Add(_dir => moves.Add(_dir));

        // The first frame of a touch sends a zero drag. The next sends the change in screen
        // position: (130, 90) − (100, 100) = (30, −10, 0).
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(100f, 100f) });
        TestWorld.Frames(1);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(130f, 90f) });
        TestWorld.Frames(1);

        Assert.Equal(new[] { Vector3.zero, new Vector3(30f, -10f, 0f) }, moves);
    }

    // ---------------------------------------------------------------- rules

    [Theory]
    [InlineData(eATTRIBUTE.water, eATTRIBUTE.fire, 150)]
    [InlineData(eATTRIBUTE.fire, eATTRIBUTE.lighting, 150)]
    [InlineData(eATTRIBUTE.water, eATTRIBUTE.lighting, 50)]
    [InlineData(eATTRIBUTE.fire, eATTRIBUTE.water, 50)]
    [InlineData(eATTRIBUTE.lighting, eATTRIBUTE.water, 100)]
    [InlineData(eATTRIBUTE.fire, eATTRIBUTE.fire, 100)]
    [InlineData(eATTRIBUTE.none, eATTRIBUTE.fire, 100)]
    public void AttributeTableGivesTheRate(eATTRIBUTE _attack, eATTRIBUTE _defence, int _rate)
    {
        // Rates are percentages, and the table is not symmetric: water against fire gives 150,
        // while lighting against water is a plain 100.
        Assert.Equal(_rate, new CalculationMgr().GetAttributeValue(_attack, _defence));
    }

    [Fact]
    public void DamageAndHealAreAtLeastOne()
    {
        CalculationMgr calc = new CalculationMgr();

        // The first call expects 300 with the water-on-fire rate of 150. The next two push the
        // result to zero or below and expect the floor of 1, as does a heal from 0.
        Assert.Equal(360 - 60, calc.GetDamage(200, 120, 60, eATTRIBUTE.water, eATTRIBUTE.fire));
        Assert.Equal(1, calc.GetDamage(10, 100, 50, eATTRIBUTE.none, eATTRIBUTE.none));
        Assert.Equal(1, calc.GetDamage_buff(1, 50));
        Assert.Equal(1, calc.GetHeal(0, 100));
    }

    [Theory]
    [InlineData(2, 100)]
    [InlineData(3, 110)]
    public void ComboAddsTenPercentEveryThreeHits(int _combo, int _damage)
    {
        ComboSystem combo = new ComboSystem();
        // Two hits give the base 100 and three give 110: one 10 % step for each full three hits.
        combo.SetComboCount(_combo);
        Assert.Equal(_damage, combo.GetDamage());
    }

    [Fact]
    public void OneAttackWeaponCountsEveryHitAndOtherWeaponsHitEachEntityOnce()
    {
        TestWorld.Reset();
        EntityBase first = new GameObject("a").AddComponent<UserEntity>();
        EntityBase second = new GameObject("b").AddComponent<UserEntity>();
        WeaponEnemyType oneAttack = new WeaponEnemyType(true);
        WeaponEnemyType each = new WeaponEnemyType(false);

        // A one-attack weapon counts every check, even on the same entity, and is marked for
        // deletion after the second.
        Assert.False(oneAttack.isNeedDelete);
        Assert.True(oneAttack.IsCheckEnable(first));
        Assert.True(oneAttack.IsCheckEnable(first));
        Assert.Equal(2, oneAttack.getAttackCount);
        Assert.True(oneAttack.isNeedDelete);

        // A per-entity weapon accepts an entity once and then rejects it, accepts a different one,
        // and is not marked for deletion.
        Assert.True(each.IsCheckEnable(first));
        Assert.False(each.IsCheckEnable(first));
        Assert.True(each.IsCheckEnable(second));
        Assert.False(each.isNeedDelete);
    }

    [Fact]
    public void CurveMoverEndsOnTheTargetAndStops()
    {
        TestWorld.Reset();
        // Created as a plain object, so Update is called by hand after each frame. At speed 30
        // each move gets up to 60 frames to stop on its target.
        TargetCurveMover mover = new TargetCurveMover();
        mover.SetPos(Vector3.zero);
        mover.SetOrgMoveSpeed(30f);

        // The second move on the same mover follows its whole curve again.
        foreach (Vector3 target in new[] { new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 10f) })
        {
            mover.SetTarget(target);
            mover.Start();
            for (int i = 0; i < 60 && !mover.isStop; i++)
            {
                TestWorld.Frames(1);
                mover.Update();
            }

            Assert.True(mover.isStop);
            Assert.Equal(target, mover.getPos);
        }
    }

    [Fact]
    public void PoolReusesADeadObjectOfTheSameTypeOnly()
    {
        TestWorld.Reset();
        Prefab("Pool/life", typeof(ObjectLife));
        ObjectLifeMgr pool = new ObjectLifeMgr();
        // Two live objects of the same type are distinct.
        ObjectLife first = pool.CreateLife(1, "Pool/life", null);

        Assert.NotSame(first, pool.CreateLife(1, "Pool/life", null));
        // The dead object is deactivated. A request for type 2 does not take it, a request for
        // type 1 gets it back alive, and an unknown path gives null.
        pool.DeleteObject(first);
        Assert.False(first.gameObject.activeSelf);
        Assert.NotSame(first, pool.CreateLife(2, "Pool/life", null));
        Assert.Same(first, pool.CreateLife(1, "Pool/life", null));
        Assert.True(first.isLife);
        Assert.Null(pool.CreateLife(1, "Pool/no_life", null));

        // A dead object destroyed from outside, as on a scene change, does not keep another dead
        // one of its type from being reused.
        ObjectLife second = pool.CreateLife(1, "Pool/life", null);
        pool.DeleteObject(first);
        pool.DeleteObject(second);
        GameObject.Destroy(first.gameObject);
        // One frame lets Unity's deferred Destroy finish before the pool is asked again.
        TestWorld.Frames(1);
        Assert.Same(second, pool.CreateLife(1, "Pool/life", null));
    }
}
