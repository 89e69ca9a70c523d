using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entity's marker on the mini map: an image under the mini map, placed at the entity's offset
/// from the player as the camera sees it, scaled by the mini map's ratio. The marker is red while
/// the entity is bigger than the player.
/// </summary>
public class UIMiniMapEntity
{
    EntityBase m_entity = null;
    GameObject m_img = null;

    public UIMiniMapEntity( string _strPath, EntityBase _entity, Transform _parent )
    {
        m_entity = _entity;
        m_img = ResUtil.CreateGameObject( _strPath, _parent );
        ResetTexColor();
    }

    public bool isNeedDelete
    {
        get { return !EntityBase.IsLife( m_entity ); }
    }

    public void DeleteImg()
    {
        if ( null != m_img )
        {
            Object.Destroy( m_img );
        }
        m_img = null;
    }

    /// <summary>
    /// Called when the player's level changes, as the player's size is then new.
    /// </summary>
    public void ResetTexColor()
    {
        if ( null == m_img || isNeedDelete )
        {
            return;
        }

        Image img = m_img.GetComponent<Image>();
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        if ( null == img || null == player )
        {
            return;
        }

        img.color = ( m_entity.getModel.getSize > player.getModel.getSize ) ? Color.red : Color.white;
    }

    public void Update( Vector2 _ratio )
    {
        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        if ( null == m_img || isNeedDelete || null == player || null == Camera.main )
        {
            return;
        }

        Vector3 deltaPos = Quaternion.Inverse( Camera.main.transform.rotation ) * ( m_entity.getMover.getPos - player.getMover.getPos );
        m_img.transform.localPosition = new Vector3( deltaPos.x * _ratio.x, deltaPos.z * _ratio.y, 0f );
    }
}
