using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play screen: the joystick, the pause, result and mini map dialogs and the UI camera. A press
/// during play opens the joystick where it lands; the joystick then reports its direction to the
/// logic state that GameLogicMgr hands it to.
/// </summary>
public class UIPlayDlg : MonoSingletonBase<UIPlayDlg>
{
    public UIJoystick joystick;
    public UIResultDlg resultDlg;
    public UIPauseDlg pauseDlg;
    public UIMiniMapDlg miniMapDlg;
    public Camera uiCamera;
    public Button btnPause;

    public override void Awake()
    {
        base.Awake();
        if ( null != btnPause )
        {
            btnPause.onClick.AddListener( OnClick_Pause );
        }
    }

    /// <summary>
    /// A play starts with neither the result nor the pause dialog showing.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive( true );
        if ( null != resultDlg )
        {
            resultDlg.gameObject.SetActive( false );
        }
        if ( null != pauseDlg )
        {
            pauseDlg.gameObject.SetActive( false );
        }
    }

    public void Close()
    {
        gameObject.SetActive( false );
    }

    void OnClick_Pause()
    {
        if ( null != pauseDlg && !pauseDlg.isOpenDlg )
        {
            pauseDlg.Open();
        }
    }

    /// <summary>
    /// Called by the play state each frame. Nothing opens while the game is paused.
    /// </summary>
    public void UpdateJoystick()
    {
        if ( null == joystick || null == uiCamera )
        {
            return;
        }

        if ( XcSingleton<GameLogicMgr>.Instance.isPause )
        {
            return;
        }

        if ( !joystick.isOpenDlg && Input.GetMouseButtonDown( 0 ) )
        {
            Vector2 pos = uiCamera.ScreenToWorldPoint( Input.mousePosition );
            joystick.Open( pos );
        }
    }
}
