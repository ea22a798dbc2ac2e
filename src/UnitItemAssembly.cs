/// <summary>
/// Fills one shop row from the unit's data and the player's levels and balances.
/// </summary>
public class UnitItemAssembly
{
    /// <summary>
    /// Backs instance; it is created on the first read and reused by every later call.
    /// </summary>
    private static UnitItemAssembly _instance;

    public static UnitItemAssembly instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnitItemAssembly();
            }
            return _instance;
        }
    }

    /// <summary>
    /// A null context is created; an existing one is refilled in place.
    /// </summary>
    public void GetUnitItem(UnitNames unitName, int level, ref UnitItemContext context)
    {
        // Because context is passed by ref, a caller holding null gets the new object back through
        // its own variable.
        if (context == null)
        {
            context = new UnitItemContext();
        }
        // The row's data comes from the loaded table for this unit at the requested level, which
        // need not be a level the player owns.
        UnitProperyBase property = MonoSingleton<LoadData>.inst.GetUnitProperty(unitName, level);
        Player player = MonoSingleton<PlayerInfo>.inst.player;

        context.unitName = unitName;
        context.level = level;
        context.priceType = property.priceType;
        // These are reset on every call so a reused context keeps nothing from the unit it showed
        // before; only the engine and laser cases turn the back sprite on again.
        context.ShowAttr2 = true;
        context.ShowAttricon2 = true;
        context.ShowUnitBack = false;
        context.UnitSpriteBack = string.Empty;

        // Both stay 1 unless one of the four cases replaces them.
        int equipped = 1;
        int bought = 1;
        switch (unitName)
        {
            case UnitNames.DrillHead:
                DrillProperty drill = property as DrillProperty;
                SetAttrs(context, drill.damage, "icon_damage", drill.heat);
                equipped = player.DrillLevel;
                bought = player.DrillBoughtLevel;
                break;
            case UnitNames.Engine:
                EngineProperty engine = property as EngineProperty;
                SetAttrs(context, engine.force, "icon_force", engine.heat);
                context.UnitSpriteBack = "yinqing_back";
                context.ShowUnitBack = true;
                equipped = player.EngineLevel;
                bought = player.EngineBoughtLevel;
                break;
            case UnitNames.Fridge:
                FridgeProperty fridge = property as FridgeProperty;
                // The fridge has no second attribute, so 0 is stored and both second-attribute
                // flags are turned off.
                SetAttrs(context, fridge.cold, "icon_cold", 0);
                context.ShowAttr2 = false;
                context.ShowAttricon2 = false;
                equipped = player.FridgeLevel;
                bought = player.FridgeBoughtLevel;
                break;
            case UnitNames.Laser:
                LaserProperty laser = property as LaserProperty;
                SetAttrs(context, laser.damage, "icon_damage", laser.heat);
                context.UnitSpriteBack = "jiguang_back";
                context.ShowUnitBack = true;
                equipped = player.LaserLevel;
                bought = player.LaserBoughtLevel;
                break;
        }

        context.UnitSprite = property.spriteName;
        context.PriceType = property.priceType.ToString();
        context.Price = property.price;
        // With equipped 3 and bought 5: level 3 is equipped, level 4 is owned but unequipped,
        // level 6 is neither owned nor locked, and level 7 is locked because 7 > 5 + 1.
        context.Equipped = level == equipped;
        context.UnEquipeed = level <= bought && level != equipped;
        // Only the level after the highest bought one can be bought next.
        context.Locked = level > bought + 1;
        // Gold prices are checked against gold; every other price type is checked against
        // diamonds.
        int balance = property.priceType == PriceType.gold ? player.Gold : player.Diamond;
        context.CanBuy = balance >= property.price;
    }

    /// <summary>
    /// Fills both attribute slots. The second icon is always the heat icon, even for the fridge,
    /// whose second slot is hidden.
    /// </summary>
    void SetAttrs(UnitItemContext context, int attr1, string icon1, int attr2)
    {
        context.Attr1 = attr1;
        context.AttrIcon1 = icon1;
        context.Attr2 = attr2;
        context.AttrIcon2 = "icon_heat";
    }
}
