/*
 * Lazily created singleton that survives scene loads. It checks the Android external-storage write
 * permission and, when that is missing, asks the user through a dialog before requesting it.
 * CheckPermission returns immediately, so callers must check again after the request completes.
 */
using UnityEngine;

public class PermisstionsMgr : MonoBehaviour
{
    private static PermisstionsMgr m_instance;

    public static PermisstionsMgr Instance
    {
        get
        {
            if (null == m_instance)
            {
                GameObject obj = new GameObject("PermisstionsMgr");
                DontDestroyOnLoad(obj);
                // AddComponent runs Awake immediately, so the completion handler is subscribed
                // before Instance returns.
                m_instance = obj.AddComponent<PermisstionsMgr>();
            }

            return m_instance;
        }
    }



    void Awake()
    {
        PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;
    }

    public bool CheckPermission()
    {
        bool check = PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE);

        if (false == check)
        {
            // String table entries 1 to 3 supply the dialog's text. RequestPermission runs when
            // the user answers, and only a YES answer leads to a system request.
            AndroidDialog dialog = AndroidDialog.Create(string.Empty, XcSingleton<TableMgr>.Instance.stringTable.GetText(1), XcSingleton<TableMgr>.Instance.stringTable.GetText(2), XcSingleton<TableMgr>.Instance.stringTable.GetText(3));
            dialog.ActionComplete += RequestPermission;

            return false;
        }

        // WRITE_EXTERNAL_STORAGE

        return true;
    }

    public void RequestPermission(AndroidDialogResult _result)
    {
        if (AndroidDialogResult.YES == _result)
        {

            SA.Common.Pattern.Singleton<PermissionsManager>.Instance.RequestPermissions(new AN_Permission[] { AN_Permission.WRITE_EXTERNAL_STORAGE });
        }
    }

    void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res)
    {

    }
}
