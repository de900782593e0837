// Stand-in for the push SDK (OneSignal): records nothing. The device is not subscribed and has no ids.
public class OneSignal
{
    public static OSPermissionSubscriptionState GetPermissionSubscriptionState()
    {
        return new OSPermissionSubscriptionState();
    }
}

public class OSPermissionSubscriptionState
{
    public OSSubscriptionState subscriptionStatus = new OSSubscriptionState();
}

public class OSSubscriptionState
{
    public bool subscribed;
    public string userId;
    public string pushToken;
}
