using UnityEngine;
using UnityEngine.Purchasing;

public class IAPListener : MonoBehaviour
{
}

public class IAPManager : MonoSingleton<IAPManager>
{

    /// <summary>
    /// Store product identifiers, handed to the store at startup.
    /// </summary>
    public string[] iapIds = new string[] { "com.renraro.driller.gold1", "com.renraro.driller.gold2", "com.renraro.driller.gold3", "com.renraro.driller.diamond1", "com.renraro.driller.diamond2", "com.renraro.driller.diamond3" };

    // Use this for initialization
    void Start()
    {

        // Product data is requested once at startup.
        RequestProductData();
    }

    public void RequestProductData()
    {
        Store.RequestProducts(iapIds);
    }

    public void Purchase(string productIdentifier)
    {
        Store.Purchase(productIdentifier, OnPurchased);
    }

    /// <summary>
    /// A paid product adds its amount to its currency and stops the ads; an unpaid one changes
    /// nothing.
    /// </summary>
    void OnPurchased(string productIdentifier, bool paid)
    {
        if (!paid)
        {
            return;
        }
        IAPItem item = MonoSingleton<LoadData>.inst.GetIAPItem(productIdentifier);
        Player player = MonoSingleton<PlayerInfo>.inst.player;
        if (item.priceType == PriceType.gold)
        {
            player.Gold += item.amount;
        }
        else
        {
            player.Diamond += item.amount;
        }
        player.BoughtIap = 1;
        MonoSingleton<PlayerInfo>.inst.SaveData();
    }

    public override void Release()
    {
    }

}
