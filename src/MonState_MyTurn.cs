/*
 * Turn state for monsters that plays the idle action on entry and offers targeting helpers.
 * SetTarget_ourOne points the attack target at a living monster from the entity manager: the
 * lowest-HP one for a TARGET_LOW_HP record, otherwise a random one. SetTarget_enemyOne is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonState_MyTurn : MonsterFsm
{
    /// <summary>
    /// Scratch list of living monster keys, cleared before each random pick.
    /// </summary>
    List<int> m_randList = new List<int>();

    public MonState_MyTurn(MonsterEntity _entity)
        : base(_entity)
    {

    }

    public override void Enter(MsgBase _msg)
    {
        base.Enter(_msg);
        XcSingleton<ActionMgr>.Instance.IdleAction(getEntity);
    }

    protected void SetTarget_enemyOne(AiRecord _aiRecord)
    {
    }

    protected void SetTarget_ourOne(AiRecord _aiRecord)
    {
        EntityBase pEntity = getEntity;

        if (null != _aiRecord)
        {
            if (_aiRecord.type == eAI_TYPE.TARGET_LOW_HP)
            {
                // Starting at int.MaxValue lets the first living monster win, and ties keep the
                // first one met. If none is alive, the target falls back to this entity itself.
                int iTempHP = int.MaxValue;
                foreach (var item in XcSingleton<EntityMgr>.Instance.getMonsterList)
                {
                    if (false == EntityBase.IsLife(item.Value))
                        continue;

                    if (iTempHP > item.Value.getEntityInfo.getHp.getValue)
                    {
                        pEntity = item.Value;
                        iTempHP = item.Value.getEntityInfo.getHp.getValue;
                    }
                }

                getEntity.getEntityAttack.SetTargetEntity(pEntity);
                return;
            }
        }

        // A null record or any other type falls through to a uniform random pick.
        m_randList.Clear();

        foreach (var item in XcSingleton<EntityMgr>.Instance.getMonsterList)
        {
            if (false == EntityBase.IsLife(item.Value))
                continue;

            m_randList.Add(item.Key);
        }

        // With no living monsters, pEntity stays this entity, which still becomes the target.
        if (0 < m_randList.Count)
        {
            int index = UnityEngine.Random.Range(0, m_randList.Count);

            if (index < m_randList.Count)
            {
                if (XcSingleton<EntityMgr>.Instance.getMonsterList.ContainsKey(m_randList[index]))
                {
                    pEntity = XcSingleton<EntityMgr>.Instance.getMonsterList[m_randList[index]];
                }
            }
        }

        if (null != pEntity)
        {
            getEntity.getEntityAttack.SetTargetEntity(pEntity);
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void End()
    {
        base.End();
    }

    public override void SetMsg(MsgBase _msg)
    {
        if (null == _msg)
            return;

        base.SetMsg(_msg);
    }
}
