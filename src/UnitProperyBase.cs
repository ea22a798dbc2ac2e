/// <summary>
/// Fields shared by every unit's data row.
/// </summary>
[System.Serializable]
public class UnitProperyBase
{
    public string code;
    public int level;
    public int price;
    public string spriteName;
    public PriceType priceType;
}
