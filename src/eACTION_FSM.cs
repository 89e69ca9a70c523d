/// <summary>
/// Scene action type, stored as Int32 before each action in the scene table.
/// </summary>
public enum eACTION_FSM
{
    scene_state_change = 0,
    ui_dlg_state,
}
