/*
 * PanelDamageData bundles an entity, whether the text is for damage or heal, and an int value.
 * UIPanelMgr is a singleton component holding scene references for the UI camera, a panel, the
 * damage and heal objects, a HUD show time and four gauge panel objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;


public class PanelDamageData
{
	public UIPanelMgr.eTEXT_STATE	m_state;
	public int				m_textDest;
	public EntityBase		m_entity;
	
	public PanelDamageData(EntityBase _entity, UIPanelMgr.eTEXT_STATE _state, int _dest)
	{
		m_entity	= _entity;
		m_state		= _state;
		m_textDest	= _dest;
	}
}

//-------------------------------------------------------
public class UIPanelMgr : MonoSingletonBase<UIPanelMgr>
{
	public enum eTEXT_STATE
	{
		damage	= 0,
		heal,
	}	
	
	public Camera		uiCamera;
	public GameObject	pannel;
	public GameObject	damage;
	public GameObject	heal;
	public float		hudShowTime	= .5f;
	
	public GameObject	gaugePannel;
	public GameObject	gaugePannel_champion;
	public GameObject	gaugePannel_rare;
	public GameObject	gaugePannel_unique;

	public void Clear()
	{

	}
}
