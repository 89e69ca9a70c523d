/*
 * Persistent UI manager that keeps the first instance as a static reference and opens or closes
 * the debug dialog if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class uGuiMgr : MonoBehaviour {
	
	static uGuiMgr	m_kInstance;
	public static uGuiMgr Instance { get { return m_kInstance; } }

	public DebugDlg m_DebugDlg = null;

	public void OpenDebugDlg( )
	{
		if( null == m_DebugDlg )
			return;

		m_DebugDlg.Open( );
	}

	public void CloseDebugDlg( )
	{
		if( null == m_DebugDlg )
			return;

		m_DebugDlg.Close( );
	}
	
	// Use this for initialization
	void Awake () {
		// A later copy neither replaces the instance nor survives scene loads.
		if(null != m_kInstance) return;
		DontDestroyOnLoad(gameObject);
		
		m_kInstance	= this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// The debug dialog starts hidden.
		CloseDebugDlg( );
	}
	
	void Update()
	{
		
	}
}
