// Stands in for the Android Native plug-in's runtime permissions (PermissionsManager): a request is granted.
using System;
using System.Collections.Generic;

public enum AN_Permission { WRITE_EXTERNAL_STORAGE }

public class AN_GrantPermissionsResult
{
}

public class PermissionsManager : SA.Common.Pattern.Singleton<PermissionsManager>
{
    public static event Action<AN_GrantPermissionsResult> ActionPermissionsRequestCompleted;

    List<AN_Permission> m_granted = new List<AN_Permission>();

    public static bool IsPermissionGranted(AN_Permission _permission)
    {
        return HasInstance && Instance.m_granted.Contains(_permission);
    }

    /// <summary>The user allows what is asked; the result follows a frame later.</summary>
    public void RequestPermissions(params AN_Permission[] _permissions)
    {
        foreach (AN_Permission permission in _permissions)
        {
            if (!m_granted.Contains(permission)) m_granted.Add(permission);
        }
        AN_Callbacks.Later(() => { if (null != ActionPermissionsRequestCompleted) ActionPermissionsRequestCompleted(new AN_GrantPermissionsResult()); });
    }
}
