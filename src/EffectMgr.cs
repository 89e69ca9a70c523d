using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays effect prefabs and keeps them by an index that it hands out, so an effect can be deleted
/// by that index later.
/// </summary>
public class EffectMgr : XcSingleton<EffectMgr>
{
    List<EffectData> m_effectList = new List<EffectData>();
    int m_lastIdx = 0;

    /// <summary>
    /// Creates the effect at the position, rotation and uniform scale given. The prefab's own
    /// EffectData (its life time) is used when it has one. Returns null when the prefab is missing.
    /// </summary>
    public EffectData PlayEffect(Vector3 _pos, Quaternion _rot, string _strPath, float _scale, WrapMode _wrapMode)
    {
        GameObject obj = ResUtil.CreateGameObject(_strPath);
        if (null == obj)
            return null;

        obj.transform.position = _pos;
        obj.transform.rotation = _rot;
        obj.transform.localScale = Vector3.one * _scale;

        EffectData effect = obj.GetComponent<EffectData>();
        if (null == effect)
        {
            effect = obj.AddComponent<EffectData>();
        }
        effect.Init(++m_lastIdx, _wrapMode);

        // Effects destroyed by others (a weapon on its effect, a scene load) leave the list here.
        m_effectList.RemoveAll(_effect => null == _effect);
        m_effectList.Add(effect);
        return effect;
    }

    public void DeleteEffect(int _idx)
    {
        EffectData effect = m_effectList.Find(_effect => null != _effect && _effect.getIdx == _idx);
        if (null == effect)
            return;

        m_effectList.Remove(effect);
        GameObject.Destroy(effect.gameObject);
    }

    public void Clear()
    {
        foreach (EffectData effect in m_effectList)
        {
            if (null != effect)
            {
                GameObject.Destroy(effect.gameObject);
            }
        }
        m_effectList.Clear();
    }
}
