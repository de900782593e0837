// Stand-in for the analytics SDK's user profile and its attribute updates: built and dropped, nothing is sent.
using System.Collections.Generic;

public class YandexAppMetricaUserProfile
{
    /// <summary>
    /// Drops the updates and returns this profile unchanged; the SDK's profile collects them for
    /// ReportUserProfile.
    /// </summary>
    public YandexAppMetricaUserProfile ApplyFromArray(List<YandexAppMetricaUserProfileUpdate> updates)
    {
        return this;
    }
}

public class YandexAppMetricaUserProfileUpdate
{
}

public static class YandexAppMetricaAttribute
{
    public static YandexAppMetricaStringAttribute CustomString(string key)
    {
        return new YandexAppMetricaStringAttribute();
    }

    public static YandexAppMetricaNumberAttribute CustomNumber(string key)
    {
        return new YandexAppMetricaNumberAttribute();
    }
}

public class YandexAppMetricaStringAttribute
{
    public YandexAppMetricaUserProfileUpdate WithValue(string value)
    {
        return new YandexAppMetricaUserProfileUpdate();
    }
}

public class YandexAppMetricaNumberAttribute
{
    public YandexAppMetricaUserProfileUpdate WithValue(double value)
    {
        return new YandexAppMetricaUserProfileUpdate();
    }
}
