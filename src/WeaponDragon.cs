/*
 * Timed weapon added by WeaponMgr.CreateDragon. It runs its own UpdateLogic from Unity's Update
 * and counts time from creation. Once m_maxTime has passed and a main camera exists, it destroys
 * itself if its owner is a player. A missing owner destroys it at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponDragon : WeaponBase
{
    protected EntityBase                        m_ownerEntity = null;
    protected MissileActionData                 m_missileActionData = null;

    protected float     m_fTime = 0f;
    protected bool      m_isAttack = false;
    
    /// <summary>
    /// Seconds before the weapon acts. It defaults to 3 and can be changed with SetMaxTime before
    /// that time is reached.
    /// </summary>
    protected float     m_maxTime = 3f;

    public WeaponDragon(){}

    //------------------------------------------
    #region set
    public void SetMissileActionData( MissileActionData _actionData )
    {
        m_missileActionData = _actionData;
    }
    
    public void SetMaxTime( float _ftime )
    {
        m_maxTime = _ftime;
    }
    
    public void SetOwnerEntity( EntityBase _ownerEntity )
    {
        m_ownerEntity = _ownerEntity;
    }
    #endregion

    //------------------------------------------
    #region override
    protected override void AwakeLogic()
    {
        base.AwakeLogic();
    }
    
    protected override void UpdateLogic()
    {
        if( null == m_ownerEntity )
        {
            DestroyWeapon();
            return;
        }
        
        // Set after a player-owned weapon is destroyed, so later frames do nothing more.
        if( m_isAttack )
            return;

        m_fTime += Time.deltaTime;

        if( m_maxTime > m_fTime )
            return;

        if( null == Camera.main )
            return;

                                                                                        
        // For non-player owners nothing happens here, so the weapon stays and this check repeats
        // every frame.
        if( m_ownerEntity.getRecord.entityType == eENTITY_TYPE.PLAYER )
        {
            DestroyWeapon();
            m_isAttack = true;
        }
    }
    #endregion

    //------------------------------------------
    #region Action
    public void PlayAction( List<ActionData> _list )
    {
        // Handles actions the same way as EntityWeapon.PlayAction: sounds at the origin, and
        // effects played once at this transform, scaled by its x scale.
        foreach( var val in _list )
        {
            switch( val.eActionType )
            {
            case ActionData.eACTION_TYPE.SOUND:
                XcSingleton<SoundMgr>.Instance.PlaySound( val.strPath, Vector3.zero, val.wrapMode );
                break;
                
            case ActionData.eACTION_TYPE.EFFECT:
                XcSingleton<EffectMgr>.Instance.PlayEffect( this.transform.position, Quaternion.identity, val.strPath, this.transform.localScale.x, WrapMode.Once );
                break;
            }
        }
    }
    #endregion

    #region override base function
    private void Awake()
    {
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        // UpdateLogic is called directly, and this override does not call WeaponBase.UpdateLogic.
        UpdateLogic();
    }
    #endregion
}
