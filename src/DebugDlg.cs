/*
 * Debug panel that, once started, disables four of its buttons and wires the other two: one
 * toggles the system info dialog, the other sets every living monster's HP to zero and puts it in
 * the hit state. Both handlers close this panel before acting.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DebugDlg : UIDlgActiveBase
{
	public SystemInfoDlg m_SystemInfoDlg = null;

	public Button m_FpsBtn = null;
	public Button m_Btn1 = null;
	public Button m_Btn2 = null;
	public Button m_Btn3 = null;
	public Button m_Btn4 = null;
	public Button m_Btn5 = null;

	public bool m_ShowSystemInfo = true;

	public override void Open( )
	{
		 base.Open();
	}
	public override void Close( )
	{
		base.Close( );
	}

	// Use this for initialization
	void Start () 
	{
		// Buttons 1 to 4 get no listener and stay non-interactable, so only the FPS button and
		// button 5 respond.
		m_Btn1.interactable = false;
		m_Btn2.interactable = false;
		m_Btn3.interactable = false;
		m_Btn4.interactable = false;

		m_FpsBtn.onClick.AddListener(delegate() { 
			OnClickFpsBtn( );
		});

		m_Btn5.onClick.AddListener(delegate() { 
			OnClickEnemyVergeOfDeath();
		});
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnClickFpsBtn( )
	{
		Close();
		// The flag starts true, so the first click sets it to false and closes the system info
		// dialog, and the next click opens it again.
		m_ShowSystemInfo = !m_ShowSystemInfo;
		if(m_ShowSystemInfo)
			m_SystemInfoDlg.Open( );
		else
			m_SystemInfoDlg.Close( );
	}

	void OnClickEnemyVergeOfDeath( )
	{
		Close();
		foreach (KeyValuePair<int, MonsterEntity> item in XcSingleton<EntityMgr>.Instance.getMonsterList)
		{
			if (!EntityBase.IsLife(item.Value)) continue;
			
			item.Value.getEntityInfo.getHp.SetValue(0);
			item.Value.SetState(eENTITY_FSM.BE_HIT, null);
		}
	}
}
