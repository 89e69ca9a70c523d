/*
 * Mini-map dialog that keeps one marker for each added entity, plus a pointer image that shows the
 * boss direction relative to the camera. Open and Close clear the markers. UpdateLogic updates
 * them each frame and drops any that report isNeedDelete.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMiniMapDlg : UIDlgActiveBase
{
    public GameObject   imgPlayer;
    /// <summary>
    /// Only x is read here. It is the radius at which imgPlayer sits, and it is also passed to each
    /// marker's Update.
    /// </summary>
    public Vector2      ratio = new Vector2( 0.1f, 0.1f );

    private List<UIMiniMapEntity>   m_MiniMapEntityList = new List<UIMiniMapEntity>();

    //--------------------------------------
    #region override
    public override void Open()
    {
        base.Open();

        DeleteMiniMapEntityList();
    }
    
    public override void Close()
    {
        base.Close();

        DeleteMiniMapEntityList();
    }
   #endregion
   
    //--------------------------------------
    #region mini mob
    public void DeleteMiniMapEntityList()
    {
        foreach( var val in m_MiniMapEntityList )
        {
            val.DeleteImg();
        }
        m_MiniMapEntityList.Clear();
    }
    
    public void AddMiniMapEntity( EntityBase _entity )
    {
        if( null == _entity )
            return;
        
        // Each marker loads the "ui/miniMob" image under this dialog's transform.
        var mapEntity = new UIMiniMapEntity( "ui/miniMob", _entity, transform );
        m_MiniMapEntityList.Add( mapEntity );
    }
        
    public void ResetPlayerLevelUp()
    {
        foreach( var val in m_MiniMapEntityList )
        {
            val.ResetTexColor();
        }
    }
    #endregion

    //--------------------------------------
    #region pos
    protected override void UpdateLogic()
    {
        base.UpdateLogic();

        if( null == XcSingleton<GameLogicMgr>.Instance.getBossEntity )
            return;
            
        if( null == XcSingleton<GameLogicMgr>.Instance.getPlayer )
            return;
        
        if( null == Camera.main )
            return;

        // The hiding distance scales with the player's model size: with size 2, the pointer hides
        // while the boss is closer than 10 units. This branch returns early, so markers are not
        // updated on those frames.
        if( Vector3.Distance( XcSingleton<GameLogicMgr>.Instance.getBossEntity.getMover.getPos, XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos ) < XcSingleton<GameLogicMgr>.Instance.getPlayer.getModel.getSize * 5f )
        {//보스가 가까이 있으면 미니맵에서 플레이어를 숨겨버린다.
            if( imgPlayer.activeSelf == true )
                imgPlayer.SetActive( false );
            return;
        }
        else
        {
            if( imgPlayer.activeSelf == false )
                imgPlayer.SetActive( true );

            if( null != imgPlayer ) 
            {//보스 entity의 위치를 넣어주고 평면으로 만들어라.
                // The offset is rotated into camera space, so camera right and camera forward
                // become the 2D axes. For example, camera-space (3, 0, 4) flattens to (3, 4),
                // normalizes to (0.6, 0.8), and with ratio.x of 0.1 lands at (0.06, 0.08).
                Vector3     deltaPos  = Quaternion.Inverse( Camera.main.transform.rotation ) * (XcSingleton<GameLogicMgr>.Instance.getBossEntity.getMover.getPos - XcSingleton<GameLogicMgr>.Instance.getPlayer.getMover.getPos);
                Vector3     flattenPos = new Vector3( deltaPos.x, deltaPos.z, 0f );

                imgPlayer.transform.localPosition = flattenPos.normalized * ratio.x;
            }
        }
    

        // The index only advances when nothing is removed, because RemoveAt shifts the next marker
        // into the current slot.
        for( int index=0; index<m_MiniMapEntityList.Count; )
        {
            m_MiniMapEntityList[index].Update( ratio );
            if( true == m_MiniMapEntityList[index].isNeedDelete )
            {
                m_MiniMapEntityList[index].DeleteImg();
                m_MiniMapEntityList.RemoveAt( index );
            }
            else
            {
                index++;
            }
        }
    }
    #endregion //pos

}
