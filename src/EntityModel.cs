using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The entity's model object (from the record's strPath): its size, which its localScale follows,
/// its dummies and its marks (dust, attack, shadow), each a child object shown or hidden.
/// </summary>
public class EntityModel
{
    private GameObject  m_model     = null;
    private float       m_orgSize   = 1f;

    private GameObject  m_dust      = null;
    private GameObject  m_attack    = null;
    private GameObject  m_shadow    = null;

    private Dictionary<eDUMMY, Transform> m_dummyList = new Dictionary<eDUMMY, Transform>();

    public EntityModel( GameObject _model )
    {
        m_model = _model;

        m_dust = CreateChild( "dust" );
        m_attack = CreateChild( "attack" );
        m_shadow = CreateChild( "shadow" );
        m_dust.SetActive( false );
        m_attack.SetActive( false );
        m_shadow.SetActive( false );
    }

    /// <summary>
    /// The size now. No buff changes it, so it is the size the entity was given.
    /// </summary>
    public float getSize
    {
        get { return m_orgSize; }
    }

    /// <summary>
    /// The size the entity was given (the player's level size, a spawn's size).
    /// </summary>
    public float getOrgSize
    {
        get { return m_orgSize; }
    }

    public void SetOrgSize( float _size )
    {
        m_orgSize = _size;
        m_model.transform.localScale = new Vector3( _size, _size, _size );
    }

    /// <summary>
    /// The dummy's child transform on the model, made on the first request.
    /// </summary>
    public Transform GetDummy( eDUMMY _dummy )
    {
        if ( !m_dummyList.ContainsKey( _dummy ) )
        {
            m_dummyList.Add( _dummy, CreateChild( _dummy.ToString() ).transform );
        }

        return m_dummyList[_dummy];
    }

    public void SetShowDust( bool _show )
    {
        m_dust.SetActive( _show );
    }

    public void SetShowAttack( bool _show )
    {
        m_attack.SetActive( _show );
    }

    public void SetShowShadow( bool _show )
    {
        m_shadow.SetActive( _show );
    }

    private GameObject CreateChild( string _name )
    {
        GameObject obj = new GameObject( _name );
        obj.transform.SetParent( m_model.transform );
        obj.transform.localPosition = Vector3.zero;
        return obj;
    }
}
