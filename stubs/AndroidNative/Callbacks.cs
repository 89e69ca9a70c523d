// Stands in for the plug-ins' asynchronous answers (Android Native's callbacks from Java, Unity IAP's store answers): they arrive a frame later.
using System;
using System.Collections.Generic;

/// <summary>
/// The plug-in answers through callbacks from the device, never inside the call: queued calls run
/// in the next LateUpdate (after every Start of the frame).
/// </summary>
internal class AN_Callbacks : SA.Common.Pattern.Singleton<AN_Callbacks>
{
    List<Action> m_queue = new List<Action>();

    public static void Later(Action _call)
    {
        Instance.m_queue.Add(_call);
    }

    void LateUpdate()
    {
        List<Action> calls = m_queue;
        m_queue = new List<Action>();
        foreach (Action call in calls)
        {
            call();
        }
    }
}
