/*
 * Turns single-finger touch or left-mouse drags into per-frame direction vectors sent to every
 * registered ScreenTouchEvent. While pressed, each frame reports the screen-space movement since
 * the last frame. After release, the last direction keeps being sent at length 10 until 0.8
 * seconds have passed since the press, giving a short glide. A press that begins over a UI rect,
 * or a pause, sends nothing until the next valid press.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreenTouch : MonoBehaviour
{
    public delegate void ScreenTouchEvent( Vector3 _dir );

    /// <summary>
    /// Length of the glide window, counted from the press rather than from the release.
    /// </summary>
    private const float m_maxTime = 0.8f;

    private bool                                m_isPressed;
    private Vector3                             m_startPos;
    private Vector3                             m_touchPos;
    private Vector3                             m_preDir;
    private float                               m_time;
    public Camera                               useCamera = null;
    public List<ScreenTouchEvent>               touchEventList = new List<ScreenTouchEvent>();

    private bool                                m_isNeedMove;

    public bool                                 m_isPause;

    public bool isPause
    {
        get
        {
            return m_isPause;
        }

        set
        {
            m_isPause = value;

            // Unpausing clears any held press, so a touch held through the pause isn't treated as
            // a drag.
            if( false == m_isPause )
            {
                m_startPos = Vector3.zero;
                m_touchPos = Vector3.zero;
                SetPressed( false );
                m_isNeedMove = false;
            }
        }
    }

    private void Start()
    {
        SetPressed( false );
        m_isNeedMove = false;
    }

    protected void SetPressed( bool _isPress )
    {
        m_isPressed = _isPress;

        if( m_isPressed == true )
        {
            m_time = m_maxTime;
        }
    }

    private void Input_ClickDown( Vector3 _pos  )
    {
        if( null != useCamera )
        {
            var ray = useCamera.ScreenPointToRay( _pos );

            // A press over UI clears m_isNeedMove, so Update returns early and listeners get
            // nothing for this gesture.
            if( InputMgr.IsCheckUIRect( ray ) )
            {
                m_isNeedMove = false;
                return;
            }
        }

        m_startPos = m_touchPos = _pos;
        
        m_isNeedMove = true;

        SetPressed( true );
    }

    private void Input_ClickMove( Vector3 _pos  )
    {
        m_touchPos = _pos;
    }

    private void Input_ClickUp( Vector3 _pos )
    {
        SetPressed( false );
    }

    private void Update()
    {
        if( isPause == true )
        {
            m_startPos = Vector3.zero;
            m_touchPos = Vector3.zero;
            
            SetPressed( false );
            
            m_isNeedMove = false;

            return;
        }

        if( Application.platform == RuntimePlatform.Android
        ||  Application.platform == RuntimePlatform.IPhonePlayer )
        {
            // Only the first touch is followed; extra fingers are ignored.
            if( Input.touchCount >= 1 )
            {
                if( Input.GetTouch( 0 ).phase == TouchPhase.Began )
                {
                    Input_ClickDown( Input.GetTouch( 0 ).position );
                }
                else if( Input.GetTouch( 0 ).phase == TouchPhase.Moved
                ||  Input.GetTouch( 0 ).phase == TouchPhase.Stationary )
                {
                    Input_ClickMove( Input.GetTouch( 0 ).position );
                }
                else if( Input.GetTouch( 0 ).phase == TouchPhase.Ended
                    ||  Input.GetTouch( 0 ).phase == TouchPhase.Canceled )
                {
                    Input_ClickUp( Input.GetTouch( 0 ).position );
                }
            }
        }
        else
        {        
            //내가 만든 Input처리 함수를 쓰기로한다.
            if( Input.GetMouseButtonDown( 0 ))
            {
                Input_ClickDown( Input.mousePosition );
            }
            else if( Input.GetMouseButton( 0 ) )
            {
                Input_ClickMove( Input.mousePosition );
            }
            else if( Input.GetMouseButtonUp( 0 )) 
            {
                Input_ClickUp( Input.mousePosition );
            }
        }
        if( m_isNeedMove == false )
            return;

        m_time -= Time.deltaTime;

        if( m_isPressed == false )
        {
            // For example, press, drag for 0.3 s and release: m_time is then 0.5, so the last
            // direction is sent for about another 0.5 s. If the finger did not move on the last
            // frame, m_preDir is zero and the glide sends zero vectors.
            if( 0 < m_time  )
            {
                for( int index=0; index<touchEventList.Count; ++index )
                {
                    touchEventList[index]( m_preDir.normalized * 10f );
                }
            }
            return;
        }
       
        for( int index=0; index<touchEventList.Count; ++index )
        {
            // The delta is stored in m_preDir as it is sent, so the glide can reuse it. For
            // example, a touch moving from (100, 200) to (112, 195) sends (12, -5, 0).
            touchEventList[index]( m_preDir = ( m_touchPos - m_startPos ) );
        }

        // Moving the start point up makes the next frame's delta relative to this frame rather
        // than to the press point.
        m_startPos = m_touchPos;
    }
}
