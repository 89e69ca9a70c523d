using UnityEngine;

/// <summary>
/// Moves the main camera: it follows the player at an offset, keeping the rotation its scene gives
/// it. In the boss state the boss camera position is used instead.
/// </summary>
public class CameraMgr : MonoSingletonBase<CameraMgr>
{
    public Vector3 offset = new Vector3( 0f, 20f, -20f );

    public void SetSize( float _size )
    {
        if ( null == Camera.main )
        {
            return;
        }

        Camera.main.orthographicSize = _size;
    }

    /// <summary>
    /// Puts the camera over the given position (the boss state pans it between player and boss).
    /// </summary>
    public void SetBossCameraPosition( Vector3 _pos )
    {
        if ( null == Camera.main )
        {
            return;
        }

        Camera.main.transform.position = _pos + offset;
    }

    void LateUpdate()
    {
        if ( null == Camera.main )
        {
            return;
        }

        if ( XcSingleton<GameLogicMgr>.Instance.getLogicMgr.getCurState == eLOGIC_STATE.boss )
        {
            return;
        }

        UserEntity player = XcSingleton<GameLogicMgr>.Instance.getPlayer;
        if ( null == player )
        {
            return;
        }

        Camera.main.transform.position = player.getMover.getPos + offset;
    }
}
