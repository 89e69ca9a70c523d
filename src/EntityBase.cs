using UnityEngine;

/// <summary>
/// An entity on the stage: its record and parts and its FsmMgr&lt;eENTITY_FSM&gt;. EntityMgr adds it
/// to a new GameObject and calls Init. Each frame, unless the logic is paused, it updates its mover,
/// its animation and its state (the monster states update their AI), then UpdateLogic.
/// </summary>
public class EntityBase : MonoBehaviour
{
    protected EntityRecord          m_record        = null;
    protected EntityInfo            m_entityInfo    = null;
    protected FsmMgr<eENTITY_FSM>   m_fsmMgr        = new FsmMgr<eENTITY_FSM>();
    protected EntityMover           m_mover         = null;
    protected EntityModel           m_model         = null;
    protected EntityAnimation       m_animation     = null;
    protected BuffMgr               m_buffMgr       = new BuffMgr();
    protected EntityAttack          m_entityAttack  = null;
    protected Vector3               m_spawnPosition = Vector3.zero;
    protected bool                  m_isDelete      = false;

    #region static

    /// <summary>
    /// Alive: exists (a destroyed object counts as null), is not deleted or taken off the stage and
    /// is not in DEATH.
    /// </summary>
    public static bool IsLife( EntityBase _entity )
    {
        if ( null == _entity )
        {
            return false;
        }

        if ( _entity.m_isDelete )
        {
            return false;
        }

        return eENTITY_FSM.DEATH != _entity.m_fsmMgr.getCurState;
    }

    #endregion // static

    #region get

    public EntityRecord getRecord
    {
        get { return m_record; }
    }

    public EntityInfo getEntityInfo
    {
        get { return m_entityInfo; }
    }

    public FsmMgr<eENTITY_FSM> getFsmMgr
    {
        get { return m_fsmMgr; }
    }

    public EntityMover getMover
    {
        get { return m_mover; }
    }

    public EntityModel getModel
    {
        get { return m_model; }
    }

    public EntityAnimation getAnimation
    {
        get { return m_animation; }
    }

    public BuffMgr getBuffMgr
    {
        get { return m_buffMgr; }
    }

    public EntityAttack getEntityAttack
    {
        get { return m_entityAttack; }
    }

    public Vector3 getSpawnPosition
    {
        get { return m_spawnPosition; }
    }

    /// <summary>
    /// In its own bite: READY_HIT or HIT.
    /// </summary>
    public bool isHitState
    {
        get { return eENTITY_FSM.READY_HIT == m_fsmMgr.getCurState || eENTITY_FSM.HIT == m_fsmMgr.getCurState; }
    }

    /// <summary>
    /// The run animation's speed: the move speed over the record's move speed.
    /// </summary>
    public float moveAniSpeed
    {
        get
        {
            if ( 0f >= m_record.moveSpeed )
            {
                return 1f;
            }
            return m_mover.getMover.getMoveSpeed / m_record.moveSpeed;
        }
    }

    /// <summary>
    /// The run animation's speed while turning in place.
    /// </summary>
    public float rotAniSpeed
    {
        get { return 1f; }
    }

    /// <summary>
    /// The record's attack distance, grown with the model's size.
    /// </summary>
    public float getAttackDistance
    {
        get { return m_record.attackDistance * m_model.getSize; }
    }

    /// <summary>
    /// The record's look distance, grown with the model's size.
    /// </summary>
    public float getLookDistance
    {
        get { return m_record.lookDistance * m_model.getSize; }
    }

    #endregion // get

    /// <summary>
    /// Builds the parts: the model from the record's strPath under this object (a blank object where
    /// the art is missing), sized _size; the mover at _pos/_rot with the record's speeds.
    /// </summary>
    public void Init( EntityRecord _record, Vector3 _pos, Quaternion _rot, float _size )
    {
        m_record = _record;
        m_spawnPosition = _pos;

        GameObject model = null;
        if ( !string.IsNullOrEmpty( _record.strPath ) )
        {
            model = ResUtil.CreateGameObject( _record.strPath, transform );
        }
        if ( null == model )
        {
            model = new GameObject( "model" );
            model.transform.SetParent( transform );
        }
        model.transform.localPosition = Vector3.zero;

        m_model = new EntityModel( model );
        m_model.SetOrgSize( _size );

        m_mover = new EntityMover( this );
        m_mover.getMover.SetOrgMoveSpeed( _record.moveSpeed );
        m_mover.getMover.SetRotSpeed( _record.rotSpeed );
        m_mover.SetPos( _pos );
        m_mover.SetRot( _rot );

        m_animation = new EntityAnimation( this, model );
        m_entityInfo = new EntityInfo( _record );
        m_entityAttack = new EntityAttack( _record );
    }

    /// <summary>
    /// EntityMgr marks an entity it deletes or takes off the stage.
    /// </summary>
    public void SetDelete()
    {
        m_isDelete = true;
    }

    public void SetState( eENTITY_FSM _state, MsgBase _msg = null )
    {
        m_fsmMgr.SetState( _state, _msg );
    }

    public bool IsCurState( eENTITY_FSM _state )
    {
        return _state == m_fsmMgr.getCurState;
    }

    protected virtual void Update()
    {
        if ( m_isDelete || null == m_record )
        {
            return;
        }

        if ( XcSingleton<GameLogicMgr>.Instance.isPause )
        {
            return;
        }

        m_mover.Update();
        m_animation.Update();
        m_fsmMgr.Update();

        if ( m_isDelete )
        {
            return;
        }

        UpdateLogic();
    }

    protected virtual void UpdateLogic()
    {
    }
}
