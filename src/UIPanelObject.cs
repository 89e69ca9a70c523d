/*
 * A MonoBehaviour that keeps a HUD panel over a world position. It projects that position through
 * the play camera into the UI camera's space, and turns the attach child on and off as the
 * position enters or leaves the screen. It also pools damage and heal text objects under the
 * attach object, reusing inactive ones before making new ones. Unity's Awake, Start and LateUpdate
 * just forward to virtual hooks, so subclasses override the Logic methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelObject : MonoBehaviour
{
    public GameObject attach = null;
    public Camera playCamera;

    /// <summary>
    /// Starts far off to one side, so the panel is placed away from the view until a real target is
    /// set.
    /// </summary>
    protected Vector3 m_targetPos = new Vector3(-1000000.0f, 0, 0);
    protected Vector3 m_usedPos = Vector3.zero;
    protected Vector3 m_cameraPos = Vector3.zero;

    //Only != invisible/visible statechanges
    private int mIsVisible = -1;

    List<UIPanelText> m_damageList = new List<UIPanelText>();
    List<UIPanelText> m_healList = new List<UIPanelText>();

    public static UIPanelObject CreateInstance(EntityBase _entity)
    {
        if (null == MonoSingletonBase<UIPanelMgr>.Instance)
        {
            return null;
        }
        
        // The manager's panel prefab must carry a UIPanelEntity component. The new panel is
        // parented under the manager before its entity is assigned. Returns null if no manager
        // exists.
        GameObject panel = GameObject.Instantiate(MonoSingletonBase<UIPanelMgr>.Instance.pannel);
        UIPanelEntity panelEntity = panel.GetComponent<UIPanelEntity>();
        ResUtil.SetAttach(panel.transform, MonoSingletonBase<UIPanelMgr>.Instance.transform);
        panelEntity.SetEntity(_entity);
        return panelEntity;
    }

    public void CreateText(EntityBase _entity, string _text, UIPanelMgr.eTEXT_STATE _state)
    {
        UIPanelText text = null;
        
        if (UIPanelMgr.eTEXT_STATE.damage == _state)
        {
            // A pooled text is reusable once its object has gone inactive. A new one is made only
            // when every pooled text is still active, and it is parented under attach, which must
            // be set.
            text = m_damageList.Find(_search => {
                return false == _search.gameObject.activeSelf;
            });

            if (null == text)
            {
                GameObject damageText = GameObject.Instantiate(MonoSingletonBase<UIPanelMgr>.Instance.damage, Vector3.zero, Quaternion.identity);

                if (null != damageText)
                {
                    ResUtil.SetAttach(damageText.transform, attach.transform);
                    text = damageText.GetComponent<UIPanelText>();
                    m_damageList.Add(text);
                }
            }

        }
        else
        {
            text = m_healList.Find(_search => {
                return false == _search.gameObject.activeSelf;
            });

            if (null == text)
            {
                GameObject healText = GameObject.Instantiate(MonoSingletonBase<UIPanelMgr>.Instance.heal, Vector3.zero, Quaternion.identity);

                if (null != healText)
                {
                    ResUtil.SetAttach(healText.transform, attach.transform);
                    text = healText.GetComponent<UIPanelText>();
                    m_healList.Add(text);
                }
            }
        }

        if (null != text)
        {
            text.SetText(_text);
        }
    }

    public bool isVisible { get{ return mIsVisible == 1;} }

    public virtual void Close()
    {
        GameObject.Destroy(this.gameObject);
    }

    public virtual void AwakeLogic()
    {
    }

    public virtual void StartLogic()
    {
        if (null == playCamera)
        {
            playCamera = Camera.main;
        }
        transform.position = m_targetPos;
    }

    /// <summary>
    /// 부모객체를 활성상태를 설정함
    /// </summary>
    /// <param name="_isActive"></param>
    public virtual void SetAttachActive(bool _isActive)
    {
        if (null == attach)
        {
            return;
        }
        if (attach.activeSelf == _isActive)
        {
            return;
        }
        attach.SetActive(_isActive);
    }

    public virtual void UpdateLogic()
    {
        if (null == playCamera)
        {
            return;
        }

        // Skips the projection when neither the target nor the camera has moved since the last
        // pass.
        if (m_usedPos == m_targetPos && m_cameraPos == playCamera.transform.position)
        {
            return;
        }
        
        m_cameraPos = playCamera.transform.position;
        m_usedPos = m_targetPos;

        Vector3 location = playCamera.WorldToViewportPoint(m_targetPos);
        // Visible means in front of the camera (any depth counts for an orthographic camera) and
        // strictly inside the 0 to 1 viewport range. Viewport point (0.5, 0.5, 10) is visible,
        // while x = 1.2 or z = -3 in perspective is hidden.
        int newVisible = (playCamera.orthographic || location.z > 0) && (location.x > 0 && location.x < 1 && location.y > 0 && location.y < 1) ? 1 : 0;
        bool isPositionActive = newVisible == 1;

        if (isPositionActive)
        {
            // The same viewport point is taken into the UI camera's world space, then into the
            // parent's local space with depth flattened, so the panel sits over the target on
            // screen.
            location = MonoSingletonBase<UIPanelMgr>.Instance.uiCamera.ViewportToWorldPoint(location);
            location = transform.parent.InverseTransformPoint(location);
            location.z = 0;
            this.transform.localPosition = location;
        }

        //State changed
        if (mIsVisible != newVisible)
        {
            mIsVisible = newVisible;
            SetAttachActive(isPositionActive);
        }
    }

    void Awake()
    {
        AwakeLogic();
    }

    void Start()
    {
        StartLogic();
    }

    void LateUpdate()
    {
        UpdateLogic();
    }
}
