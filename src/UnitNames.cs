/// <summary>
/// The four units of the driller; the names are used for shop toggles ("btn_" + name) and prefab
/// paths (DrillPrefabs/ + name).
/// </summary>
public enum UnitNames
{
    DrillHead,
    Engine,
    Fridge,
    Laser
}
