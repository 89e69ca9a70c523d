/// <summary>
/// Base dialog whose open state is its GameObject's activeSelf; Open resets the dialog through the
/// overridable Reset hook.
/// </summary>
public abstract class UIDlgBase : MonoBase
{
    public bool isOpenDlg
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public virtual void Open()
    {
        this.Reset();
    }

    public virtual void Close()
    {
    }

    public virtual void Reset()
    {
    }
}
