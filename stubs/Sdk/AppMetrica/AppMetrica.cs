// Stand-in for the analytics SDK's entry object: reports go nowhere; nothing is recorded.
using System;
using System.Collections.Generic;

public class AppMetrica : UnityEngine.MonoBehaviour
{
    private static AppMetrica _instance;

    public static AppMetrica Instance
    {
        get { return _instance ?? (_instance = new AppMetrica()); }
    }

    public void SetStatisticsSending(bool enabled)
    {
    }

    /// <summary>
    /// Always calls back at once with a null id and UNKNOWN; the real SDK can return a device id.
    /// </summary>
    public void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action)
    {
        action(null, YandexAppMetricaRequestDeviceIDError.UNKNOWN);
    }

    public void ReportEvent(string message)
    {
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
    }

    public void ReportError(string condition, string stackTrace)
    {
    }

    public void ReportUserProfile(YandexAppMetricaUserProfile profile)
    {
    }

    public void SendEventsBuffer()
    {
    }
}
