public abstract class UIDlgBase : MonoBase
{
    public bool isOpenDlg
    {
        get
        {
            return base.gameObject.activeSelf;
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
