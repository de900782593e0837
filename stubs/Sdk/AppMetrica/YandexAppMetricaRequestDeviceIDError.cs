// Stand-in for the analytics SDK's device-id error: the stand-in has no device id to give.
public enum YandexAppMetricaRequestDeviceIDError
{
    UNKNOWN
}
