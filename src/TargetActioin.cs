/*
 * Moves an object back and forth between its starting local position and targetPos using a
 * TargetMover. On reaching an end it waits delayTime seconds, then reverses if loop is set;
 * without loop it stays at that end. Movement is skipped while GameLogicMgr reports a pause.
 * IsRect tests whether a point falls inside the footprint of the assigned BoxCollider.
 */
using UnityEngine;

public class TargetActioin : MonoBehaviour
{
	public enum eSTATE
	{
		target,
		start,
	};
	
	public Vector3	targetPos;
	public Vector3	startPos;
	public bool		loop	= false;
	public float	speed	= 10;
	public float	delayTime	= 1;
	public BoxCollider	rect;
	
	eSTATE			m_state;
	TargetMover		m_targetMover	= new TargetMover();
	float			m_delayTime;
	bool			m_isDelay;
	

	// Use this for initialization
	void Awake () {
	    // The start point is the position the object has in the scene, captured before Start sets
	    // up the first leg.
	    startPos	= transform.localPosition;
		m_targetMover.isUseY	= true;
		
		// GetComponentsInChildren includes this object, so every collider here and below gets a
		// kinematic Rigidbody.
		Collider[] _childList	= gameObject.GetComponentsInChildren<Collider>();
		if (_childList != null) {
			foreach (Collider _child in _childList) {
				if (null == _child)	continue;
				if (null == _child.gameObject)	continue;
				Rigidbody _rigidbody	= _child.gameObject.AddComponent<Rigidbody>();
				if (null != _rigidbody) {
					_rigidbody.isKinematic	= true;
				}
			}
		}
	}
	
	public bool IsRect(Vector3 _pos)
	{
		if (null == rect)	return false;
		
		Vector3	_min;
		Vector3	_max;
		
		Bounds _bounds	= rect.bounds;
		_min	= _bounds.center - rect.bounds.extents;
		_max	= _bounds.center + rect.bounds.extents;
		// Only x and z are compared, inclusively. For example, bounds centered at the origin with
		// extents 1 accept (1, 5, -1) because y is ignored.
		if (_min.x <= _pos.x && _max.x >= _pos.x
			&& _min.z <= _pos.z && _max.z >= _pos.z) {
			return true;
		}

		return false;		
	}
	
	void SetState(eSTATE _state)
	{
		m_state	= _state;
		switch (_state)
		{
		// State start means travelling from startPos to targetPos, and state target means the
		// return leg.
		case eSTATE.start:
			m_targetMover.SetPos(startPos);
			m_targetMover.SetTarget(targetPos);
			m_targetMover.SetOrgMoveSpeed(speed);
			m_targetMover.Start();
			break;
		case eSTATE.target:
			m_targetMover.SetPos(targetPos);
			m_targetMover.SetTarget(startPos);
			m_targetMover.SetOrgMoveSpeed(speed);
			m_targetMover.Start();
			break;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		SetState(eSTATE.start);		
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (XcSingleton<GameLogicMgr>.Instance.isPause)	return;
		
		if (m_isDelay) {
			if (loop) {
				m_delayTime	+= Time.deltaTime;
				if (m_delayTime >= delayTime) {
					switch (m_state)
					{
					case eSTATE.start:
						SetState(eSTATE.target);
						break;
					case eSTATE.target:
						SetState(eSTATE.start);
						break;
					}
					m_isDelay	= false;
					m_delayTime	= 0;
				}
			}
		}
		else {
			// The mover is given the current position each frame, so its step begins from where
			// the transform actually is.
			m_targetMover.SetPos(transform.localPosition);
			m_targetMover.Update();
			transform.localPosition	= m_targetMover.getPos;
			
			if (m_targetMover.isStop) {
				m_delayTime	= 0;
				m_isDelay	= true;
			}
		}
	}
}
