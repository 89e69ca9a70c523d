/*
 * Passes Unity trigger callbacks to one handler set through Init, tagging each with enter, stay or
 * exit. Awake prepares the object so triggers can fire: it adds a kinematic Rigidbody when none
 * exists and moves the object to the "missile" layer.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour
{
    public enum eUSE_STATE
    {
        ENTER,      //!< 들어 왔을때
        STAY,       //!< 머물러 있을 때
        EXIT,       //!< 나가 있을 때
    };

    public delegate void MsgTriggerStay( Collider other, eUSE_STATE _useState );

    private MsgTriggerStay                      m_msgTrigger;

    public void Init( MsgTriggerStay _msg )
    {
        m_msgTrigger = _msg;
    }

    #region override base function
    private void Awake()
    {
        // Without a collider no trigger can fire, so setup stops here and the layer stays
        // unchanged.
        if( null == GetComponent<Collider>() )
            return;

        if( null == gameObject.GetComponent<Rigidbody>() )
        {
            Rigidbody rigid = gameObject.AddComponent<Rigidbody>();
            // Kinematic keeps physics from moving the weapon, while trigger events are still
            // raised.
            rigid.isKinematic = true;
        }

        gameObject.layer = LayerMask.NameToLayer( "missile" );
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter( Collider other )
    {
        // Contacts that happen before Init is called are dropped.
        if( m_msgTrigger != null )
        {
            m_msgTrigger( other, eUSE_STATE.ENTER );
        }
    }

    private void OnTriggerStay( Collider other )
    {
        if( m_msgTrigger != null )
        {
            m_msgTrigger( other, eUSE_STATE.STAY );
        }
    }

    private void OnTriggerExit( Collider other )
    {
        if( m_msgTrigger != null )
        {
            m_msgTrigger( other, eUSE_STATE.EXIT );
        }
    }
    #endregion
}
