/*
 * Panel that follows an entity. Each logic update targets the entity's eat dummy transform if the
 * model has one, otherwise the mover position, and the panel closes itself once the entity is
 * cleared.
 */
using UnityEngine;
using UnityEngine.UI;

//-------------------------------------------------------
public class UIPanelEntity : UIPanelObject
{
	public EntityBase			m_entityBase;
	public Transform			m_hud;
	
	public virtual void	SetEntity(EntityBase _entity)
	{
		m_entityBase	= _entity;
		if (null != m_entityBase)
			m_hud		= m_entityBase.getModel.GetDummy(eDUMMY.eat);
	}
	
	public override void UpdateLogic()
	{
		if (null == m_entityBase) {
			Close();
			return;
		}

		Transform	_hud	= m_hud;
		
		if (null != _hud) {
			m_targetPos		= _hud.position;
		}
		else {
			m_targetPos		= m_entityBase.getMover.getPos;
		}
		
		base.UpdateLogic();
	}
}
