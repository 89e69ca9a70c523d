using UnityEngine;

/// <summary>
/// Base of the weapons that WeaponMgr adds to an effect object. It follows its Mover each frame and
/// hands the trigger contacts of its object (through a WeaponTrigger it adds) to TriggerAction.
/// </summary>
public class WeaponBase : MonoBase
{
    protected Mover m_mover = null;
    protected eENTITY_TYPE m_weaponAttackType;

    public void SetMover(Mover _mover)
    {
        m_mover = _mover;
    }

    /// <summary>
    /// The side that this weapon hits.
    /// </summary>
    public void SetWeaponAttackType(eENTITY_TYPE _type)
    {
        m_weaponAttackType = _type;
    }

    public void DestroyWeapon()
    {
        GameObject.Destroy(gameObject);
    }

    public virtual void TriggerAction(Collider other, WeaponTrigger.eUSE_STATE _eUseState)
    {
    }

    protected override void AwakeLogic()
    {
        base.AwakeLogic();
        gameObject.AddComponent<WeaponTrigger>().Init(TriggerAction);
    }

    protected override void UpdateLogic()
    {
        base.UpdateLogic();

        if (null == m_mover)
            return;

        m_mover.Update();
        transform.position = m_mover.getPos;
    }
}
