/*
 * Message box with either a centered OK layout or an OK and Cancel layout. Open removes earlier
 * listeners, wires the caller's callbacks, and fills the title, body and localized button labels.
 * It then adds Close to every button, so each click also destroys the box through UIMsgBoxMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMsgBox : ObjectLife
{
	public enum eBTN_TYPE
	{
		OK_BTN,			// 확인 버튼.
		OK_CANCEL_BTN,	// 확인, 취소 버튼.
	}

	public Button		btnOk			= null;
	public Button		btnCancel		= null;
	public Button		btnCenterOk		= null;

	public Text		title		= null;
	public Text		text		= null;

	public Text		textBtnOk		= null;
	public Text		textBtnCenter	= null;
	public Text		textBtnCancel	= null;

	public void Open( eBTN_TYPE eBtnType, string strTitle, string strText, UnityEngine.Events.UnityAction _onOk, UnityEngine.Events.UnityAction _onCancel )
	{
		// Clearing first stops callbacks from an earlier Open firing again if the same box is
		// reopened.
		btnOk.onClick.RemoveAllListeners();
		btnCancel.onClick.RemoveAllListeners();

		btnCenterOk.onClick.RemoveAllListeners();


        switch (eBtnType)
        {
            case eBTN_TYPE.OK_BTN:
                ResUtil.SetActive(btnOk.gameObject, false);
                ResUtil.SetActive(btnCancel.gameObject, false);
         

			ResUtil.SetActive(btnCenterOk.gameObject, true);
			if( null != _onOk )
				btnCenterOk.onClick.AddListener(_onOk);

			break;

		case eBTN_TYPE.OK_CANCEL_BTN:


            ResUtil.SetActive(btnOk.gameObject, true);
            ResUtil.SetActive(btnCancel.gameObject, true);
        

			ResUtil.SetActive(btnCenterOk.gameObject, false);

			// In this layout the OK callback goes to the side OK button; the hidden center button
			// gets no caller callback.
			if( null != _onOk )
				btnOk.onClick.AddListener(_onOk);
			break;
		}

		title.text = strTitle;
		text.text = strText;

		
			if( null != textBtnOk )
			{
				textBtnOk.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(6);
			}
			if( null != textBtnCancel )
			{
				textBtnCancel.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(7);
			}
			if( null != textBtnCenter )
			{
				textBtnCenter.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(6);
			}

		// The cancel callback is attached in both layouts, even though the cancel button is hidden
		// in the OK-only layout.
		if( null != _onCancel )
			btnCancel.onClick.AddListener( _onCancel );

		// Close is added after the caller's callbacks, so UnityEvent runs those before the box is
		// destroyed.
		btnOk.onClick.AddListener( Close );
		btnCancel.onClick.AddListener( Close );
		btnCenterOk.onClick.AddListener( Close );

	
	}

	protected void Close()
	{
		XcSingleton<UIMsgBoxMgr>.Instance.CloseMsgBox( this );
	}
}
