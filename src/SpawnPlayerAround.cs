/*
 * Keeps monsters spawning around the player. Every 0.5 seconds, while spawning is enabled and no
 * boss wave is running, it prunes dead entries from its list and counts live monsters bigger than
 * the player, plus objects. It then starts a coroutine that may add one monster at a random angle,
 * five player-sizes away. SpawnMonster places a monster or object from a given group on request,
 * and both paths add to the same tracked list, whose size the coroutine compares to the table cap.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPlayerAround : MonoBehaviour
{
    int m_bigSizeCount = 0;
    int m_objectCount = 0;

    float m_time = 0.0f;
    float m_maxTime = 0.5f;
    float m_distance = 6.0f;
    float m_deleteDistance = 20.0f;

    /// <summary>
    /// Entities this spawner created. Dead ones are removed in UpdateEntityCount, and its count is
    /// checked against the cap.
    /// </summary>
    protected List<EntityBase> m_spawnEntityList = new List<EntityBase>();

    void Start()
    {
        m_time = 0.0f;
        m_spawnEntityList.Clear();
    }

    void Update()
    {
        if (false == MonoSingletonBase<SpawnManager>.Instance.isSpawnEnable)
            return;
        else if (true == XcSingleton<GameLogicMgr>.Instance.isBossWave)
            return;

        m_time += Time.deltaTime;
        if (m_time < m_maxTime)
            return;

        m_time = 0.0f;

        UpdateEntityCount();
        
        StartCoroutine(CreateEntity());
    }

    void UpdateEntityCount()
    {
        float fSize = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getOrgSize;
     

        m_bigSizeCount = 0;
        m_objectCount = 0;
     
        // The index advances only when nothing is removed, so RemoveAt does not skip the element
        // that slides into slot i.
        for(int i=0; i<m_spawnEntityList.Count;)
        {
            EntityBase entity = m_spawnEntityList[i];

            if (false == EntityBase.IsLife(entity))
            {
                m_spawnEntityList.RemoveAt(i);
            }
            else
            {
                if (entity.getRecord.entityType == eENTITY_TYPE.MONSTER)
                {
                    // "Big" means larger than the player's original size. This count steers the
                    // size roll in CreateEntity.
                    if (fSize < entity.getModel.getSize)
                        ++m_bigSizeCount;
                }
                else if (entity.getRecord.entityType == eENTITY_TYPE.OBJECT)
                {
                    ++m_objectCount;
                }

                ++i;
            }
        }
    }

    System.Collections.IEnumerator CreateEntity()
    {
        // Waits one frame before spawning, so the counts come from the previous frame.
        yield return null;

        MonsterGroupRecord _mobGroupRecord = XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord(XcSingleton<GameLogicMgr>.Instance.getMapRecord.roundSpawnMobIdx);
        float _posRand = UnityEngine.Random.Range(0.0f, 360.0f);

        // The spawn radius scales with player size; size 2 gives a radius of 10. y is fixed at 100
        // before the terrain check and the spawn.
        m_distance = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getSize * 5.0f;
        Vector3 pos = XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos + (Quaternion.AngleAxis(_posRand, Vector3.up) * Vector3.right * m_distance);
        pos.y = 100.0f;

        // Spawns only when not paused, below the table cap, inside the terrain rect, and when the
        // map's group record exists. Non-monster group entries are skipped here.
        if (false == MonoSingletonBase<SpawnManager>.Instance.isPause &&
            m_spawnEntityList.Count < XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int(2) &&
            MonoSingletonBase<TerrainMgr>.Instance.IsRect(pos, 0.0f) &&
            null != _mobGroupRecord)
        {
            MonsterGroupData _mobgroupData = _mobGroupRecord.GetRandomIdx();

            if (null != _mobgroupData && _mobgroupData.entityType == eENTITY_TYPE.MONSTER)
            {
                MonsterData _mobdata = new MonsterData();
                _mobdata.tableIndex = _mobgroupData.tableIdx;

                float _playerSize = XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getOrgSize;
                // The size spread is rate = player size / 100 × table factor. For example, size 2
                // with factor 50 gives rate 1, so smaller rolls fall in [0.9, 2] and larger ones
                // in [2.1, 3.1].
                float rate = (_playerSize / 100.0f) * XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_float(1);
                int iMaxCount = XcSingleton<TableMgr>.Instance.globalEtcTable.GetData_int(2);

                // Once a third of the cap (integer division; cap 10 gives 3) are big, only smaller
                // sizes are rolled. Otherwise a coin flip picks smaller or larger.
                if (iMaxCount / 3 <= m_bigSizeCount)
                {
                    _mobdata.size = UnityEngine.Random.Range(_playerSize - rate - 0.1f, _playerSize);
                }
                else
                {
                    int rand = UnityEngine.Random.Range(0, 2);

                    if (rand == 0)
                    {
                        _mobdata.size = UnityEngine.Random.Range(_playerSize + 0.1f, _playerSize + rate + 0.1f);
                    }
                    else
                    {
                        _mobdata.size = UnityEngine.Random.Range(_playerSize - rate - 0.1f, _playerSize);
                    }
                }

                // Rounds to one decimal: 2.46 becomes 2.5.
                _mobdata.size = Mathf.Round(_mobdata.size / 0.1f) * 0.1f;

                MonsterEntity _mob = XcSingleton<EntityMgr>.Instance.AddMonsterEntity(_mobdata, pos, Quaternion.identity);
                m_spawnEntityList.Add(_mob);                
            }
        }
    }

    public MonsterEntity SpawnMonster(int _idx, Vector3 pos, float _size)
    {
        // While paused nothing spawns and null is returned.
        if (false == MonoSingletonBase<SpawnManager>.Instance.isPause)
        {
            MonsterGroupRecord _mobGroupRecord = XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord(_idx);
            MonsterGroupData _mobgroupData = _mobGroupRecord.GetRandomIdx();

            if (_mobgroupData.entityType == eENTITY_TYPE.MONSTER)
            {
                MonsterData _mobdata = new MonsterData();
                _mobdata.tableIndex = _mobgroupData.tableIdx;
                _mobdata.size = _size;

                MonsterEntity _mob = XcSingleton<EntityMgr>.Instance.AddMonsterEntity(_mobdata, pos, Quaternion.identity);
                m_spawnEntityList.Add(_mob);
                return _mob;
            }
            else
            {
                // Object entries are created and tracked, but the method still returns null for
                // them.
                ObjectData _objectdata = new ObjectData();
                _objectdata.tableIndex = _mobgroupData.tableIdx;

                ObjectEntity _obj = XcSingleton<EntityMgr>.Instance.AddObjectEntity(_objectdata, pos, Quaternion.identity);
                m_spawnEntityList.Add(_obj);                
            }
        }

        return null;
    }
}
