/*
 * Missile weapon that lives only while its owner exists and bursts when it touches the owner's
 * current attack target. WeaponMgr.CreateMissile sets up the owner, the action data and the mover.
 * WeaponTrigger passes collisions into TriggerAction, which plays the blast list's sounds and
 * effects through PlayAction and then destroys the weapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityWeapon : WeaponBase
{
    protected EntityBase                        m_ownerEntity = null;
    protected MissileActionData                 m_missileActionData = null;

    public EntityWeapon(){}

    //------------------------------------------
    #region set
    public void SetMissileActionData( MissileActionData _actionData )
    {
        m_missileActionData = _actionData;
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
        base.UpdateLogic();
        
        // The owner reference is checked every frame, and once it reads null the weapon removes
        // itself instead of flying on.
        if( null == m_ownerEntity )
        {
            DestroyWeapon();
            return;
        }
    }
    #endregion

    //------------------------------------------
    #region logic
    public override void TriggerAction( Collider other, WeaponTrigger.eUSE_STATE _eUseState )
    {
        if( null == m_ownerEntity ) return;

        EntityBase entity = XcSingleton<EntityMgr>.Instance.GetEntityBase( other.gameObject.GetInstanceID() );
        if( null == entity )
            return;

        // Any entity other than the owner's target is ignored. The use state is not checked, so
        // enter, stay and exit all count as a hit.
        if( m_ownerEntity.getEntityAttack.getTargetEntity != entity )
            return;

        PlayAction( m_missileActionData.blastList );

        DestroyWeapon();
    }
    #endregion

    //------------------------------------------
    #region Action
    public void PlayAction( List<ActionData> _list )
    {
        // Sounds play at the world origin with the entry's wrap mode. Effects play once at the
        // weapon's position, sized by its x scale. Other action types do nothing.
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
}
