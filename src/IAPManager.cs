using UnityEngine;
using UnityEngine.Purchasing;

public class IAPListener : MonoBehaviour
{
}

public class IAPManager : MonoSingleton<IAPManager>
{

    /// <summary>
    /// Store product identifiers; purchase and product requests do nothing with them in the shown
    /// code.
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
    }

    public void Purchase(string productIdentifier)
    {
    }

    public override void Release()
    {
    }

}
