/*
 * Holds the in-game HUD's values as EZData properties for binding. Each value has a readonly
 * Property<T> field and an accessor that exposes it for binding. A plain C# property reads and
 * writes through that same field. Gold, Diamond and Distance are ints, the two bar values are
 * floats, GoldRatio is text, and the two warnings are flags.
 */
using EZData;

/// <summary>
/// Bound context for the in-game HUD.
/// </summary>
public class InGameModel : Context
{
    /// <summary>
    /// The field is readonly and created with the model, so the Property object a binding takes
    /// stays the same for the model's life.
    /// </summary>
    readonly Property<int> _privateGoldProperty = new Property<int>();
    public Property<int> GoldProperty { get { return _privateGoldProperty; } }
    /// <summary>
    /// Reads and writes go through GetValue and SetValue. Any change therefore passes through the
    /// bound Property, never through a separate backing field.
    /// </summary>
    public int Gold { get { return GoldProperty.GetValue(); } set { GoldProperty.SetValue(value); } }

    readonly Property<int> _privateDiamondProperty = new Property<int>();
    public Property<int> DiamondProperty { get { return _privateDiamondProperty; } }
    public int Diamond { get { return DiamondProperty.GetValue(); } set { DiamondProperty.SetValue(value); } }

    readonly Property<int> _privateDistanceProperty = new Property<int>();
    public Property<int> DistanceProperty { get { return _privateDistanceProperty; } }
    public int Distance { get { return DistanceProperty.GetValue(); } set { DistanceProperty.SetValue(value); } }

    /// <summary>
    /// A float bar value, unlike the whole-number Gold and Distance above.
    /// </summary>
    readonly Property<float> _privateGoldBarValueProperty = new Property<float>();
    public Property<float> GoldBarValueProperty { get { return _privateGoldBarValueProperty; } }
    public float GoldBarValue { get { return GoldBarValueProperty.GetValue(); } set { GoldBarValueProperty.SetValue(value); } }

    readonly Property<float> _privateHeatBarValueProperty = new Property<float>();
    public Property<float> HeatBarValueProperty { get { return _privateHeatBarValueProperty; } }
    public float HeatBarValue { get { return HeatBarValueProperty.GetValue(); } set { HeatBarValueProperty.SetValue(value); } }

    /// <summary>
    /// Held as a string, so any formatting of the ratio happens before it is set.
    /// </summary>
    readonly Property<string> _privateGoldRatioProperty = new Property<string>();
    public Property<string> GoldRatioProperty { get { return _privateGoldRatioProperty; } }
    public string GoldRatio { get { return GoldRatioProperty.GetValue(); } set { GoldRatioProperty.SetValue(value); } }

    /// <summary>
    /// The warning flags are booleans; the names keep the "Visable" spelling.
    /// </summary>
    readonly Property<bool> _privateVisableHeatWarningProperty = new Property<bool>();
    public Property<bool> VisableHeatWarningProperty { get { return _privateVisableHeatWarningProperty; } }
    public bool VisableHeatWarning { get { return VisableHeatWarningProperty.GetValue(); } set { VisableHeatWarningProperty.SetValue(value); } }

    readonly Property<bool> _privateVisablePowerWarningProperty = new Property<bool>();
    public Property<bool> VisablePowerWarningProperty { get { return _privateVisablePowerWarningProperty; } }
    public bool VisablePowerWarning { get { return VisablePowerWarningProperty.GetValue(); } set { VisablePowerWarningProperty.SetValue(value); } }
}
