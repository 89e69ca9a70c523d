/*
 * Singleton that puts a loading image and message boxes under the object tagged AttachUI. The
 * loading image is created once and afterwards only shown or hidden. Each OpenMsgBox call builds a
 * fresh box from the UI/MsgBox resource, which CloseMsgBox destroys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMsgBoxMgr : XcSingleton<UIMsgBoxMgr>
{
	public GameObject		loadingImg = null;

	// ---------------------------------------------------------
	
	public void OpenLoadingImg()
	{
		if( null == loadingImg )
		{
			GameObject r_uiRoot = GameObject.FindWithTag( "AttachUI" );
			// Without an AttachUI object nothing is created and the call does nothing; a later
			// call tries again.
			if( null == r_uiRoot )
			{
				return;
			}

			// LoadingImage 붙이기.
			loadingImg = ResUtil.CreateGameObject( "UI/LoadingImg", r_uiRoot.transform );
		}

		if( null == loadingImg ) return;
		loadingImg.SetActive(true);
	}

	public void CloseLoadingImg()
	{
		if( null == loadingImg )
		{
            
            return;
		}
		loadingImg.SetActive(false);
	}

	public UIMsgBox OpenMsgBox( UIMsgBox.eBTN_TYPE eBtnType, string strTitle, string strText, UnityAction _onOk, UnityAction _onCancel )
	{
		GameObject r_uiRoot = GameObject.FindWithTag( "AttachUI" );
		if( null == r_uiRoot )
		{
			return null;
		}

		GameObject r_obj = ResUtil.CreateGameObject( "UI/MsgBox", r_uiRoot.transform );
		if( null == r_obj )
		{
			return null;
		}

		UIMsgBox		r_msgBox	= r_obj.GetComponent<UIMsgBox>();
		// A created object without a UIMsgBox is destroyed, so no unusable box stays on screen.
		if( null == r_msgBox )
		{
			GameObject.Destroy( r_obj );
			return null;
		}

		r_msgBox.Open(eBtnType, strTitle, strText, _onOk, _onCancel );

		// Set after Open, this places the box at the UI root's origin at z -500.
		r_msgBox.transform.localPosition = new Vector3( 0.0f, 0.0f, -500.0f );

		return r_msgBox;
	}

	public void CloseMsgBox( UIMsgBox _msgBox )
	{
		if( null == _msgBox )
		{
			return;
		}

		GameObject.Destroy( _msgBox.gameObject );
		_msgBox = null;
	}

} 
