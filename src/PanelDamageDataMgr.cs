/*
 * Queues floating damage and heal numbers for one HUD panel and shows them one at a time, at most
 * once per hudShowTime seconds. At most one damage entry and one heal entry wait in the queue at a
 * time. Further values of the same kind are summed into the waiting entry. Once an entry is shown,
 * its kind starts a new entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelDamageDataMgr
{
    UIPanelObject m_panelObject;

    PanelDamageData m_damage = null;        // 공격 결과
    PanelDamageData m_heal   = null;        // 히일 결과

    List<PanelDamageData> m_dataList = new List<PanelDamageData>();
    /// <summary>
    /// Starts at 100 so the first queued number can show on the first Update. The timer stops
    /// advancing at 100, which keeps it from growing without bound while idle.
    /// </summary>
    float m_time = 100.0f;

    public PanelDamageDataMgr(UIPanelObject _panel)
    {
        m_panelObject = _panel;
    }

    public void Add(EntityBase _entity, UIPanelMgr.eTEXT_STATE _state, int _dest)
    {
        PanelDamageData data = null;
        if (UIPanelMgr.eTEXT_STATE.damage == _state)
        {
            // While a damage entry is still waiting, new damage adds to its value: 30 then 45 is
            // shown as a single 75.
            if (null != m_damage)
            {
                m_damage.m_textDest += _dest;
                return;
            }
            m_damage = data = new PanelDamageData(_entity, _state, _dest);
        }
        else
        {
            if (null != m_heal)
            {
                m_heal.m_textDest += _dest;
                return;
            }
            m_heal = data = new PanelDamageData(_entity, _state, _dest);
        }

        if (null != data)
        {
             m_dataList.Add(data);
        }
    }

    public void Update()
    {
        if (null == m_panelObject)
        {
            return;
        }
        if (m_time < 100.0f)
        {
            m_time += Time.deltaTime;
        }
        if (0 >= m_dataList.Count)
            return;

        if (m_time >= MonoSingletonBase<UIPanelMgr>.Instance.hudShowTime)
        {
            m_time = 0.0f;
            m_panelObject.CreateText(m_dataList[0].m_entity, m_dataList[0].m_textDest.ToString(), m_dataList[0].m_state);
            // Clearing the pending reference lets the next Add of this kind start a new queue
            // entry instead of changing one already shown.
            if (m_damage == m_dataList[0])
            {
                m_damage = null;
            }
            else if (m_heal == m_dataList[0])
            {
                m_heal = null;
            }
            m_dataList.RemoveAt(0);
        }
    }
}
