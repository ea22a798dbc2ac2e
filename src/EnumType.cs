/// <summary>
/// Plain stat holders for parts and tiles. The four part classes derive from UnitProperyBase and
/// are serializable, while the lava, ore and tile classes are not.
/// </summary>
[System.Serializable]
public class DrillProperty : UnitProperyBase
{
    public int damage;
    public int heat;

}

[System.Serializable]
public class EngineProperty : UnitProperyBase
{
    public int force;
    public int heat;
}

[System.Serializable]
public class FridgeProperty : UnitProperyBase
{
    public int cold;
}

[System.Serializable]
public class LaserProperty : UnitProperyBase
{
    public int damage;
    public int heat;
}

public class LavaProperty
{
    public int level;
    public int heat;
}

public class OreProperty
{
    private int level;
    private int gold;
}

public class TileProperty
{
    public TileName tileName;
    public int level;
    public float durable = 1f;

    /// <summary>
    /// Overwrites all three fields from the argument and returns this instance so it can be used
    /// inline. A null argument throws.
    /// </summary>
    public TileProperty Copy(TileProperty property)
    {
        tileName = property.tileName;
        level = property.level;
        durable = property.durable;
        return this;
    }
};
