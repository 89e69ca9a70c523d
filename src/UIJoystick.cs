/*
 * On-screen joystick driven by the primary mouse button or touch. Open(Vector2) places it where
 * the press began, and each Update moves the knob toward the pointer within radius and reports a
 * direction and a 0 to 1 strength through the move callback. After the button has been up for more
 * than 0.15 seconds the joystick closes itself, and Close fires the stop callback.
 */
using UnityEngine;

public class UIJoystick : UIDlgActiveBase
{
    public delegate void OnJoystickMove(Vector2 _direct, float _delta);

    public delegate void OnJoystickStop();

    public Transform center;
    public float radius = 5f;
    private bool m_isPressed;
    private float m_unpressedTime;
    private OnJoystickMove m_joystickMove;
    private OnJoystickStop m_joystickStop;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();
    }

    public override void Open()
    {
        base.Open();
        this.m_isPressed = false;
    }

    public virtual void Open(Vector2 _pos)
    {
        base.Open();
        transform.position = _pos;
        this.m_unpressedTime = 0f;
        if (null != this.center)
        {
            this.center.localPosition = Vector3.zero;
        }
        this.m_isPressed = true;
    }

    public override void Close()
    {
        base.Close();
        if (this.m_joystickStop != null)
        {
            this.m_joystickStop();
        }
    }

    /// <summary>
    /// Each setter replaces the previously registered callback rather than adding another one.
    /// </summary>
    public void SetOnJoystickMove(OnJoystickMove _move)
    {
        this.m_joystickMove = _move;
    }

    public void SetOnJoystickStop(OnJoystickStop _stop)
    {
        this.m_joystickStop = _stop;
    }

    private void Update()
    {
        if (null != this.center)
        {
            Vector3 mousePosition = Input.mousePosition;
            if (Input.GetMouseButton(0))
            {
                this.m_unpressedTime = 0f;
                this.m_isPressed = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                this.m_isPressed = false;
            }
            // m_isPressed changes only on a held button or on a release frame, so between those it
            // keeps the value that Open set.
            if (!this.m_isPressed)
            {
                this.m_unpressedTime += Time.deltaTime;
                // Gaps in input of 0.15 seconds or less therefore do not close the joystick.
                if (this.m_unpressedTime > 0.15f)
                {
                    this.m_unpressedTime = 0f;
                    this.Close();
                }
            }
            else
            {
                Vector3 end = MonoSingletonBase<UIPlayDlg>.Instance.uiCamera.ScreenToWorldPoint(mousePosition);
                // Both points are flattened to z = 0 so depth from the UI camera projection does
                // not count toward the distance.
                end.z = 0f;
                Vector3 position = transform.position;
                position.z = 0f;
                Vector3 offset = end - position;
                float distance = offset.magnitude;
                if (distance > this.radius)
                {
                    distance = this.radius;
                }
                this.center.position = transform.position + offset.normalized * distance;
                // Strength reaches full well before the knob does. With radius 5 and the pointer 2
                // units away, the knob sits at 2 but strength is 3/5 = 0.6; from about 3.33 units
                // on, strength is 1.
                distance *= 1.5f;
                if (distance > this.radius)
                {
                    distance = this.radius;
                }
                if (this.m_joystickMove != null)
                {
                    this.m_joystickMove(offset.normalized, distance / this.radius);
                }
            }
        }
    }

    private float Polar(float x, float y)
    {
        float result = 0f;
        if (x > 0f)
        {
            result = Mathf.Atan(y / x);
        }
        else if (x < 0f && y >= 0f)
        {
            result = Mathf.Atan(y / x) + Mathf.PI;
        }
        else if (x < 0f && y < 0f)
        {
            result = Mathf.Atan(y / x) - Mathf.PI;
        }
        else if (x == 0f && y > 0f)
        {
            result = Mathf.PI / 2f;
        }
        else if (x == 0f && y < 0f)
        {
            result = -Mathf.PI / 2f;
        }
        return result;
    }
}
