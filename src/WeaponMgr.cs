/*
 * Singleton that builds weapons on top of looping effects. It plays the effect named in the action
 * data, adds a WeaponDragon or EntityWeapon component to the effect's object, and configures it. A
 * missing owner, action data, parent object, spawn point or effect makes the create call return
 * null.
 */
using UnityEngine;

public class WeaponMgr : XcSingleton<WeaponMgr>
{
    private GameObject     m_goParent  = null;
    
    public WeaponMgr()
    {
    }

    /// <summary>
    /// Creates the "WeaponParent" object the first time it is needed and keeps it across scene
    /// loads. Once Clear has destroyed it, the null check fails and a new one is made.
    /// </summary>
    private bool CheckParent()
    {
        if( null == m_goParent )
        {
            m_goParent = new GameObject( "WeaponParent" );
            GameObject.DontDestroyOnLoad( m_goParent );
        }

        return null != m_goParent;
    }

    public void Clear()
    {
        if( null != m_goParent )
        {
            GameObject.Destroy( m_goParent );
        }
    }

    public WeaponBase CreateDragon( EntityBase _owner, MissileActionData _actionData )
    {
        if( null == _owner )
            return null;

        if( _actionData == null )
            return null;

        if( CheckParent() == false ) 
            return null;

        // The dragon effect starts at the world origin, and only the owner is set on it.
        EffectData  effectData = XcSingleton<EffectMgr>.Instance.PlayEffect( Vector3.zero, Quaternion.identity, _actionData.strPath, 1.0f, WrapMode.Loop );
        if( null == effectData )
            return null;

        var weapon = effectData.gameObject.AddComponent<WeaponDragon>();

        weapon.SetOwnerEntity( _owner );

        return weapon;
    }
    
    public WeaponBase CreateMissile( EntityBase _owner, MissileActionData _actionData, Vector3 targetPos )
    {
        if( null == _owner )
            return null;

        if( _actionData == null )
            return null;

        if( CheckParent() == false ) 
            return null;

        // The missile starts at the owner's model dummy point named by the action data; without
        // that point nothing is spawned.
        Transform dummy = _owner.getModel.GetDummy( _actionData.dummyType );
        if( null == dummy )
            return null;

        Vector3 pos = dummy.position;

        EffectData  effectData = XcSingleton<EffectMgr>.Instance.PlayEffect( pos, Quaternion.identity, _actionData.strPath, 1.0f, WrapMode.Loop );
        if( null == effectData )
            return null;
        

        var weapon = effectData.gameObject.AddComponent<EntityWeapon>();
        weapon.SetOwnerEntity( _owner );

        // Targets the opposite side: a player owner gets MONSTER, and any other owner type gets
        // PLAYER.
        weapon.SetWeaponAttackType( _owner.getRecord.entityType != eENTITY_TYPE.PLAYER ? eENTITY_TYPE.PLAYER : eENTITY_TYPE.MONSTER );

        weapon.SetMissileActionData( _actionData );

        Mover   mover = new TargetCurveMover();
        mover.SetPos( pos );
        mover.SetTarget( targetPos );
        mover.SetOrgMoveSpeed( _actionData.speed );

        // The mover is started at the dummy position before it is handed to the weapon.
        mover.Start();

        weapon.SetMover( mover );

        return weapon;
    }
}
