/*
 * Popup that shows one item's icon and name from the item table and closes when its button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIResultItemPopupDlg : UIDlgActiveBase
{
    public Button       btnClick;
    public Text         textName;
    public Image        image;
    public GameObject   attachParent;

    public UserEntity   userEntity;
    public UnityAction  closeEvent = null;

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if( null != btnClick )
        {
            // The button goes through Close, so the held entity and the close callback are handled
            // the same way as any other close.
            btnClick.onClick.AddListener( OnClickEvent );
        }
    }

    //--------------------------------------
    #region override
    public override void Close()
    {
        base.Close();
        
        if( null != userEntity )
        {
            // Destroy removes the UserEntity component, not its GameObject.
            Destroy( userEntity );
        }
        
        if( closeEvent != null )
        {
            // The callback is cleared after it runs, so a later Close won't fire it again unless
            // it is set anew.
            closeEvent();
        }
        closeEvent = null;
    }
    #endregion

    //--------------------------------------
    #region set
    public void SetItem( int _index )
    {
        var record = XcSingleton<TableMgr>.Instance.itemTable.GetRecord( _index );
        // An unknown index leaves the previous icon and name in place.
        if( record == null )
            return;
            
        if( null != image )
            image.sprite = ResUtil.LoadSprite( record.iconImg );
            
        textName.text = record.GetName();
    }
    #endregion

    //--------------------------------------
    #region click
    private void OnClickEvent()
    {
        Close();
    }
    #endregion
}
