/// <summary>
/// The ad-removal subscription: the product the store sells to turn ads off.
/// </summary>
public class SubscriptionManager
{
    private static SubscriptionManager _instance;

    public static SubscriptionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SubscriptionManager();
            }
            return _instance;
        }
    }

    public readonly string ProductId = "noads";
}
