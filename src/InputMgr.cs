/*
 * Reads one pointer event per frame, from touch on Android and iPhone or the left mouse button
 * elsewhere, turns its screen positions into rays from the main camera, and passes the shared
 * InputData to every registered listener. The same InputData object is reused and overwritten each
 * frame. Listeners are called only on frames where some input was recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputMgr : XcSingleton <InputMgr> {
    // InputEvent...
    public enum eINPUT_EVENT
    {
        DOWN = 0,
        MOVE,
        UP,
        CLICK_UP,
        DCLICK_UP,
    }
    public delegate void MsgInputUpdate( InputData _data );

    // Member...
    List < MsgInputUpdate >     m_inputUpdateList = new List <MsgInputUpdate>();
    InputData                   m_inputData = new InputData();
    // Function...
    // 업데이트 이벤트 추가
    public void AddMsgInputUpdate( MsgInputUpdate _InputUpdate ) 
    {
        m_inputUpdateList.Add( _InputUpdate );
    }
    // 초기화
    public bool Init()
    {
        if( Application.platform == RuntimePlatform.OSXEditor || 
            Application.platform == RuntimePlatform.IPhonePlayer )
            Input.multiTouchEnabled = true;
        return true;
    }
    // 업데이트
    public void Update()
    {
        // Reset first so a frame with no input, or no main camera, leaves the count at 0 and skips
        // the listeners.
        m_inputData.input_count = 0;
        m_inputData.input_ui = false;

        if( Application.platform == RuntimePlatform.Android || 
           Application.platform == RuntimePlatform.IPhonePlayer )
            TouchInput();
        else
            MouseInput();

        if( m_inputData.input_count == 0 )
            return ;
        
        foreach( MsgInputUpdate fnInput in m_inputUpdateList )
        {
            // Null entries are skipped, not removed.
            if( fnInput == null )
                continue;
            
            fnInput( m_inputData );
        }
    }
    // 터치 입력
    void TouchInput()
    {
        if( Input.touchCount <= 0 )
            return;

        // Only the first touch sets the event; Moved and Stationary both give MOVE.
        Touch touch = Input.GetTouch( 0 );
        eINPUT_EVENT inputEvent = eINPUT_EVENT.MOVE;
        if( touch.phase == TouchPhase.Began )
            inputEvent = eINPUT_EVENT.DOWN;
        else if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
            inputEvent = eINPUT_EVENT.UP;

        Vector3 secondPos = Vector3.zero;
        // With one touch the second position stays zero, though a ray is still built from it.
        if( Input.touchCount >= 2 )
            secondPos = Input.GetTouch( 1 ).position;

        SetInput( inputEvent, Input.touchCount, touch.position, secondPos );
    }
    // 마우스 입력
    void MouseInput()
    {
        // Down is checked first, so the press frame reports DOWN rather than MOVE; on release
        // GetMouseButton is false and UP is sent.
        if( Input.GetMouseButtonDown( 0 ) )
            SetInput( eINPUT_EVENT.DOWN, 1, Input.mousePosition, Vector3.zero );
        else if( Input.GetMouseButton( 0 ) )
            SetInput( eINPUT_EVENT.MOVE, 1, Input.mousePosition, Vector3.zero );
        else if( Input.GetMouseButtonUp( 0 ) )
            SetInput( eINPUT_EVENT.UP, 1, Input.mousePosition, Vector3.zero );
    }
    // The rays go from the main camera through the screen points; without a camera no input is taken.
    void SetInput( eINPUT_EVENT _event, int _count, Vector3 _pos1, Vector3 _pos2 )
    {
        if( null == Camera.main )
            return;

        m_inputData.input_event = _event;
        m_inputData.input_count = _count;
        m_inputData.input_ray_1 = Camera.main.ScreenPointToRay( _pos1 );
        m_inputData.input_ray_2 = Camera.main.ScreenPointToRay( _pos2 );
        // Only the first ray decides input_ui.
        m_inputData.input_ui = IsCheckUIRect( m_inputData.input_ray_1 );
    }

    public static bool IsCheckUIRect( Ray ray )
    {
        RaycastHit hitInfo;
        if( Physics.Raycast( ray, out hitInfo ) == true )
        {
            // Only the nearest hit is tested, so a UI collider behind another collider returns
            // false.
            if( hitInfo.collider.gameObject.layer == LayerMask.NameToLayer( "UI" ) )
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsCheckColliderRect( Ray ray )
    {
        RaycastHit hitInfo;
        if( Physics.Raycast( ray, out hitInfo ) == true )
        {
            return true;
        }
        return false;
    }
}
