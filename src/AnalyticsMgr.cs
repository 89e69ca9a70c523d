using UnityEngine;

/// <summary>
/// Game events for analytics. There is no analytics server: an event is written to the log.
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
    public void SendEvent_GamePlay()
    {
        Debug.Log( "Analytics: GamePlay" );
    }
}
