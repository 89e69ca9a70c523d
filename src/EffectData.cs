using UnityEngine;

/// <summary>
/// Sits on every effect object that EffectMgr plays. An effect played with WrapMode.Once removes
/// itself through EffectMgr after lifeTime seconds; any other effect stays until it is deleted.
/// </summary>
public class EffectData : MonoBehaviour
{
    public float lifeTime = 1f;

    int m_idx;
    WrapMode m_wrapMode;
    float m_time;

    public int getIdx { get { return m_idx; } }

    public void Init(int _idx, WrapMode _wrapMode)
    {
        m_idx = _idx;
        m_wrapMode = _wrapMode;
        m_time = 0f;
    }

    public void SetPos(Vector3 _pos)
    {
        transform.position = _pos;
    }

    void Update()
    {
        if (WrapMode.Once != m_wrapMode)
            return;

        m_time += Time.deltaTime;
        if (m_time >= lifeTime)
        {
            XcSingleton<EffectMgr>.Instance.DeleteEffect(m_idx);
        }
    }
}
