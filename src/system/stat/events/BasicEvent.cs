namespace system.stat.events
{
    /// <summary>
    /// Base of every stat event. DStat.TouchEvent hands it to each sink whose interface it implements
    /// (IYandexStatEvent, IFacebookStatEvent, IUnityStatEvent, ICustomStatEvent).
    /// </summary>
    public abstract class BasicEvent
    {
    }
}
