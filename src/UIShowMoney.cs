/*
 * Each frame writes gold and cash from GameInfoMgr's game data into two labels. Awake connects two
 * buttons to click handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowMoney : MonoBehaviour
{
    public Button   btnGold;
    public Text     textGold;

    public Button   btnCash;
    public Text     textCash;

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

    /// <summary>
    /// Listeners are added once here; a button not assigned in the inspector gets none.
    /// </summary>
    private void Awake()
    {
        if( null != btnGold )
        {
            btnGold.onClick.AddListener( OnClickGold );
        }

        if( null != btnCash )
        {
            btnCash.onClick.AddListener( OnClickCash );
        }
    }

    private void Update()
    {
        SetGold( XcSingleton<GameInfoMgr>.Instance.gameData.getGold.ToString() );
        SetCash( XcSingleton<GameInfoMgr>.Instance.gameData.getCash.ToString() );
    }

    public void OnClickGold()
    {
    }

    public void OnClickCash()
    {
    }
}
