// Stands in for the Android Native plug-in's native popups (AndroidDialog, AndroidMessage): nothing is shown; each answers a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CLOSED }

public class BaseAndroidPopup : MonoBehaviour
{
    public AndroidDialogResult answer = AndroidDialogResult.NO;

    public event Action<AndroidDialogResult> ActionComplete;

    protected static T Make<T>(string _title, string _message) where T : BaseAndroidPopup
    {
        GameObject obj = new GameObject(typeof(T).Name);
        DontDestroyOnLoad(obj);
        return obj.AddComponent<T>();
    }

    /// <summary>The user's press: the popup closes with this answer.</summary>
    protected void Update()
    {
        if (null != ActionComplete) ActionComplete(answer);
        Destroy(gameObject);
    }
}

public class AndroidDialog : BaseAndroidPopup
{
    /// <summary>The button that the next dialog answers (set by a test or the host); back to NO once used.</summary>
    public static AndroidDialogResult NextAnswer = AndroidDialogResult.NO;

    public static AndroidDialog Create(string _title, string _message, string _yes, string _no)
    {
        AndroidDialog dialog = Make<AndroidDialog>(_title, _message);
        dialog.answer = NextAnswer;
        NextAnswer = AndroidDialogResult.NO;
        return dialog;
    }
}

public class AndroidMessage : BaseAndroidPopup
{
    /// <summary>Every message shown, oldest first (for a test or the host to read).</summary>
    public static readonly List<string> Shown = new List<string>();

    public static AndroidMessage Create(string _title, string _message)
    {
        Shown.Add(_message);
        AndroidMessage popup = Make<AndroidMessage>(_title, _message);
        popup.answer = AndroidDialogResult.CLOSED;
        return popup;
    }
}
