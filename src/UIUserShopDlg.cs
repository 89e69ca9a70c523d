using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The screen of the select state: slot i shows the i-th row of the map-group sheet (a user and the
/// map its runs start on). Pressing an owned user selects it; an unowned one is bought for its gold
/// when the gold suffices. The back button returns to the main menu.
/// </summary>
public class UIUserShopDlg : UIDlgActiveBase
{
    public UIShopSlot[] slotList;
    public Button btnBack;

    List<MapGroupRecord> m_recordList = new List<MapGroupRecord>();

    protected override void AwakeLogic()
    {
        base.AwakeLogic();

        if (null != btnBack)
        {
            btnBack.onClick.AddListener(OnClick_Back);
        }

        if (null == slotList)
            return;

        for (int i = 0; i < slotList.Length; i++)
        {
            int slot = i;
            if (null != slotList[i])
            {
                slotList[i].btnSlot.onClick.AddListener(() => OnClick_Slot(slot));
            }
        }
    }

    public override void Open()
    {
        base.Open();

        if (null == slotList)
            return;

        m_recordList = new List<MapGroupRecord>(XcSingleton<TableMgr>.Instance.mapGroupTable.getRecordList.Values);
        for (int i = 0; i < slotList.Length; i++)
        {
            UIShopSlot slot = slotList[i];
            if (null != slot)
            {
                slot.textName.text = m_recordList[i].getName;
                slot.Open();
            }
        }
    }

    void OnClick_Slot(int _slot)
    {
        MapGroupRecord record = m_recordList[_slot];
        GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
        if (!info.userData.IsHave(record.index))
        {
            if (info.gameData.getGold < record.needGold)
                return;

            info.gameData.AddGold(-record.needGold);
            info.userData.AddHave(record.index);
        }
        info.userData.SetSelectUserIdx(record.index);
        info.SaveData();
    }

    void OnClick_Back()
    {
        XcSingleton<GameSystemMgr>.Instance.SetState(GameSystemMgr.eSTATE.main);
    }
}
