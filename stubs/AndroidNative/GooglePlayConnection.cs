// Stands in for the Android Native plug-in's Google Play sign-in (GooglePlayConnection): signs in at once as a local player.
using System;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; private set; }

    public GooglePlayConnectionResult(bool _success)
    {
        IsSuccess = _success;
    }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    bool m_connected;

    public static GPConnectionState State
    {
        get { return HasInstance && Instance.m_connected ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED; }
    }

    /// <summary>Signs in at once; the connection events follow as the device's callbacks.</summary>
    public void Connect()
    {
        m_connected = true;
        AN_Callbacks.Later(() =>
        {
            if (null != ActionPlayerConnected) ActionPlayerConnected();
            if (null != ActionConnectionResultReceived) ActionConnectionResultReceived(new GooglePlayConnectionResult(true));
        });
    }
}
