/*
 * Scene marker component for a monster group spawn point. Init stores the group index and spawn
 * data, then creates a model under this transform, choosing the monster or object table by the
 * entity type of the group's first member. GetSpawnData refreshes the stored SpawnData with the
 * group index and the current world position before returning it.
 */
using UnityEngine;

public class SpawnObject : MonoBehaviour {
	public int		monsterGroupIdx;
	public SpawnData	m_spawnData;
	
	public SpawnData GetSpawnData()
	{
		// Writes into the stored instance and returns it rather than a new one, so the caller and
		// this component share the same object.
		m_spawnData.entityIdx	= monsterGroupIdx;
		m_spawnData.pos			= transform.position;
		return m_spawnData;
	}
	
	public int getMonsterGroupIdx
	{
		get { return monsterGroupIdx; }
	}
	
	public void Init(int _monsterGroupIdx, SpawnData _spawnData)
	{
		monsterGroupIdx		= _monsterGroupIdx;
		m_spawnData			= _spawnData;

		MonsterGroupRecord _record	= XcSingleton<TableMgr>.Instance.monsterGroupTable.GetRecord(_monsterGroupIdx);
		// Only the first member of the group decides which model is shown.
		MonsterGroupData	_data	= _record.monsterList[0];
		if (_data.entityType == eENTITY_TYPE.MONSTER) {
			MonsterRecord _monster = XcSingleton<TableMgr>.Instance.monsterTable.GetRecord(_data.tableIdx);
			ResUtil.CreateGameObject(_monster.strPath, transform);
		}
		else {
			ObjectRecord _object = XcSingleton<TableMgr>.Instance.objectTable.GetRecord(_data.tableIdx);
			ResUtil.CreateGameObject(_object.strPath, transform);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
	void OnDrawGizmos() 
	{
		if (m_spawnData != null) {
			Gizmos.color	= Color.blue;	
		}
	}		
}
