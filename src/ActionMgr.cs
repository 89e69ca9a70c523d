/// <summary>
/// Plays a state's action on an entity's EntityAnimation: the action table's record (its strAni for
/// aniTime seconds). Idle and run loop; the others play once and end with ANIMATION_STOP_RESULT. An
/// action the table lacks lasts defaultTime. The states' actions are rows 10-16 of the action sheet;
/// the bite's hit action is the skill's hitActionIdx.
/// </summary>
public class ActionMgr : XcSingleton<ActionMgr>
{
    public const int    idleAction      = 10;
    public const int    runAction       = 11;
    public const int    deathAction     = 12;
    public const int    failedAction    = 13;
    public const int    biteAction      = 14;
    public const int    victoryAction   = 15;
    public const int    actionAction    = 16;

    public const float  defaultTime     = 1f;

    public void IdleAction( EntityBase _entity )
    {
        PlayAction( _entity, idleAction, true, 1f );
    }

    public void RunAction( EntityBase _entity, float _aniSpeed )
    {
        PlayAction( _entity, runAction, true, _aniSpeed );
    }

    public void DeathAction( EntityBase _entity )
    {
        PlayAction( _entity, deathAction, false, 1f );
    }

    public void FailedAction( EntityBase _entity )
    {
        PlayAction( _entity, failedAction, false, 1f );
    }

    public void BiteAction( EntityBase _entity )
    {
        PlayAction( _entity, biteAction, false, 1f );
    }

    public void VictoryAction( EntityBase _entity )
    {
        PlayAction( _entity, victoryAction, false, 1f );
    }

    public void ActionAction( EntityBase _entity )
    {
        PlayAction( _entity, actionAction, false, 1f );
    }

    private void PlayAction( EntityBase _entity, int _actionIdx, bool _isLoop, float _aniSpeed )
    {
        PlayAction( _entity, XcSingleton<TableMgr>.Instance.actionTable.GetRecord( _actionIdx ), _isLoop, _aniSpeed );
    }

    public void PlayAction( EntityBase _entity, ActionRecord _record, bool _isLoop, float _aniSpeed )
    {
        if ( null == _entity )
        {
            return;
        }

        _entity.getAnimation.SetAniSpeed( _aniSpeed );
        if ( null == _record )
        {
            _entity.getAnimation.Play( "", defaultTime, _isLoop );
            return;
        }

        _entity.getAnimation.Play( _record.strAni, _record.aniTime, _isLoop );
    }
}
