// Stands in for the Android Native plug-in's Google Cloud Messaging (GoogleCloudMessageService): no server, so nothing arrives.
using System;

public class GP_GCM_RegistrationResult
{
}

public class GoogleCloudMessageService : SA.Common.Pattern.Singleton<GoogleCloudMessageService>
{
    public static event Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult;
    public static event Action<string> ActionCouldMessageLoaded;
}
