/// <summary>
/// UI dialog kind of UIDlgState_ActionFsm (stored as Int32).
/// </summary>
public enum eUIDLG
{
    none = 0,
}
