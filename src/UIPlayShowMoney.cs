/*
 * Each frame copies gold and cash from GameLogicMgr into two text labels, skipping any label that
 * is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayShowMoney : MonoBehaviour
{
    public Text    textGold;
    public Text    textCash;

    public void SetGold( string _str )
    {
        if( null == textGold )
            return;

        textGold.text = _str;
    }

    public void SetCash( string _str )
    {
        if( null == textCash )
            return;
            
        textCash.text = _str;
    }

    private void Update()
    {
        SetGold( XcSingleton<GameLogicMgr>.Instance.getGold.ToString() );
        SetCash( XcSingleton<GameLogicMgr>.Instance.getCash.ToString() );
    }
}
