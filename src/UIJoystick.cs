public class UIJoystick : UIDlgActiveBase
{
    public delegate void OnJoystickMove(UnityEngine.Vector2 _direct, float _delta);

    public delegate void OnJoystickStop();

    public UnityEngine.Transform center;
    public float radius = 5f;
    private bool m_isPressed;
    private float m_unpressedTime;
    private UIJoystick.OnJoystickMove m_joystickMove;
    private UIJoystick.OnJoystickStop m_joystickStop;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();
    }

    public override void Open()
    {
        base.Open();
        this.m_isPressed = false;
    }

    public virtual void Open(UnityEngine.Vector2 _pos)
    {
        base.Open();
        base.transform.position = _pos;
        this.m_unpressedTime = 0f;
        bool flag = null != this.center;
        if (flag)
        {
            this.center.localPosition = UnityEngine.Vector3.zero;
        }
        this.m_isPressed = true;
    }

    public override void Close()
    {
        base.Close();
        bool flag = this.m_joystickStop != null;
        if (flag)
        {
            this.m_joystickStop();
        }
    }

    public void SetOnJoystickMove(UIJoystick.OnJoystickMove _move)
    {
        this.m_joystickMove = _move;
    }

    public void SetOnJoystickStop(UIJoystick.OnJoystickStop _stop)
    {
        this.m_joystickStop = _stop;
    }

    private void Update()
    {
        bool flag = null == this.center;
        if (!flag)
        {
            UnityEngine.Vector3 mousePosition = UnityEngine.Input.mousePosition;
            bool mouseButton = UnityEngine.Input.GetMouseButton(0);
            if (mouseButton)
            {
                this.m_unpressedTime = 0f;
                this.m_isPressed = true;
            }
            else
            {
                bool mouseButtonUp = UnityEngine.Input.GetMouseButtonUp(0);
                if (mouseButtonUp)
                {
                    this.m_isPressed = false;
                }
            }
            bool flag2 = !this.m_isPressed;
            if (flag2)
            {
                this.m_unpressedTime += UnityEngine.Time.deltaTime;
                bool flag3 = this.m_unpressedTime > 0.15f;
                if (flag3)
                {
                    this.m_unpressedTime = 0f;
                    this.Close();
                }
            }
            else
            {
                UnityEngine.Vector3 end = MonoSingletonBase<UIPlayDlg>.Instance.uiCamera.ScreenToWorldPoint(mousePosition);
                end.z = 0f;
                UnityEngine.Vector3 position = base.transform.position;
                position.z = 0f;
                UnityEngine.Vector3 vector = end - position;
                float num = vector.magnitude;
                bool flag4 = vector.magnitude > this.radius;
                if (flag4)
                {
                    num = this.radius;
                }
                this.center.position = base.transform.position + vector.normalized * num;
                num *= 1.5f;
                bool flag5 = num > this.radius;
                if (flag5)
                {
                    num = this.radius;
                }
                bool flag6 = this.m_joystickMove != null;
                if (flag6)
                {
                    this.m_joystickMove(vector.normalized, num / this.radius);
                }
            }
        }
    }

    private float Polar(float x, float y)
    {
        float result = 0f;
        bool flag = x > 0f;
        if (flag)
        {
            result = UnityEngine.Mathf.Atan(y / x);
        }
        else
        {
            bool flag2 = x < 0f && y >= 0f;
            if (flag2)
            {
                result = UnityEngine.Mathf.Atan(y / x) + 3.14159274f;
            }
            else
            {
                bool flag3 = x < 0f && y < 0f;
                if (flag3)
                {
                    result = UnityEngine.Mathf.Atan(y / x) - 3.14159274f;
                }
                else
                {
                    bool flag4 = x == 0f && y > 0f;
                    if (flag4)
                    {
                        result = 1.57079637f;
                    }
                    else
                    {
                        bool flag5 = x == 0f && y < 0f;
                        if (flag5)
                        {
                            result = -1.57079637f;
                        }
                    }
                }
            }
        }
        return result;
    }
}
