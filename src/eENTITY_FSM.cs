/// <summary>
/// States of an entity's FsmMgr. MonsterEntity registers the MobState_/MonState_ classes under them,
/// UserEntity its IDLE, RUN and BE_HIT states.
/// </summary>
public enum eENTITY_FSM
{
    IDLE = 0,
    RUN,
    HIT,
    READY_HIT,
    END_HIT,
    BE_HIT,
    STUN,
    TRAP,
    DEATH,
    BOSS_SPAWN,
    FAILED,
    VICTORY,
    ACTION,
    MYTURN,
}
