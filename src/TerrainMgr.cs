/*
 * Holds the map object, an optional looping map effect, and a BoxCollider whose x/z extent
 * confines positions once isUseRect is on (SpawnStage turns it on when a boss spawns). IsRect
 * tests positions against that rectangle and GetDelta clamps them to it. Both treat a missing
 * collider, or isUseRect being off, as no limit. Update moves the map effect to the player every
 * frame.
 */
using UnityEngine;

public class TerrainMgr : MonoSingletonBase<TerrainMgr>
{
    public GameObject   mapch_res;
    public BoxCollider  rect;

    public EffectData   m_effectData = null;

    public bool         isUseRect = false;

    #region static

    /// <summary>
    /// Returns the spawn record's playerPos, or the origin for an unknown index.
    /// </summary>
    public static Vector3 GetPlayerPos( int _spawnIdx )
    {
        SpawnRecord record = XcSingleton<TableMgr>.Instance.spawnTable.GetRecord( _spawnIdx );
        if ( record == null )
        {
            return Vector3.zero;
        }

        return record.playerPos;
    }


    #endregion // static
    public bool IsRect( Vector3 _pos, float _scale )
    {
        if ( null == rect )
        {
            return true;
        }

        if ( isUseRect == false )
        {
            return true;
        }

        // x and z must lie between the corners inclusive. Y is ignored and _scale is not used.
        Vector3 min = rect.bounds.center - rect.bounds.extents;
        Vector3 max = rect.bounds.center + rect.bounds.extents;
        if ( min.x <= _pos.x && max.x >= _pos.x && min.z <= _pos.z && max.z >= _pos.z )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clamps x and z to the collider's bounds and leaves y unchanged; with bounds from -10 to 10
    /// on x, an x of 14 becomes 10. _scale is not used.
    /// </summary>
    public Vector3 GetDelta( Vector3 _pos, float _scale )
    {
        if ( isUseRect == false )
        {
            return _pos;
        }

        if ( null == rect )
        {
            return _pos;
        }

        Vector3 min = rect.bounds.center - rect.bounds.extents;
        Vector3 max = rect.bounds.center + rect.bounds.extents;

        if ( min.x > _pos.x )
        {
            _pos.x = min.x;
        }

        if ( max.x < _pos.x )
        {
            _pos.x = max.x;
        }

        if ( min.z > _pos.z )
        {
            _pos.z = min.z;
        }

        if ( max.z < _pos.z )
        {
            _pos.z = max.z;
        }

        return _pos;
    }

    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Destroys the current map object and deletes the running map effect. A new looping effect
    /// named _strEffect then starts at the origin, but only if the name is longer than two
    /// characters. _strPath is not read here.
    /// </summary>
    public void SetMapRes( string _strPath, string _strEffect )
    {
        if ( null != mapch_res )
        {
            Destroy( mapch_res );
        }

        if ( null != m_effectData )
        {
            XcSingleton<EffectMgr>.Instance.DeleteEffect( m_effectData.getIdx );
            m_effectData = null;
        }

        if ( 2 < _strEffect.Length )
        {
            m_effectData = XcSingleton<EffectMgr>.Instance.PlayEffect( Vector3.zero, Quaternion.identity, _strEffect, 1f, WrapMode.Loop );
        }
    }

    void Start()
    {

    }

    void Update()
    {
        if ( null == m_effectData )
        {
            return;
        }

        if ( null == XcSingleton<GameLogicMgr>.Instance.getPlayer )
        {
            return;
        }

        // Runs every frame while both the effect and the player exist.
        m_effectData.SetPos( XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos );
    }
}
