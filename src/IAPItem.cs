/// <summary>
/// One store product: the currency amount it gives and its displayed price.
/// </summary>
public class IAPItem
{
    public string productIdentifier;
    public string alias;
    public int amount;
    public PriceType priceType;
    public string price;
    public string iconName;
}
