/*
 * Bound context for one leaderboard row, shown by the RankItemLogic rows that Host builds. Name,
 * Score and BackSpriteName are strings and Index is an int. Each has a readonly EZData Property
 * and a plain property that reads and writes through it.
 */
using EZData;

/// <summary>
/// Bound context for one leaderboard row.
/// </summary>
public class RankItem : Context
{
    /// <summary>
    /// A plain field outside EZData, so changing it updates no binding.
    /// </summary>
    public string userId;

    readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }
    public string Name
    {
        get { return this.NameProperty.GetValue(); }
        set { this.NameProperty.SetValue(value); }
    }

    readonly Property<string> _privateScoreProperty = new Property<string>();
    public Property<string> ScoreProperty
    {
        get { return _privateScoreProperty; }
    }
    /// <summary>
    /// The score is held as text, already formatted.
    /// </summary>
    public string Score
    {
        get { return this.ScoreProperty.GetValue(); }
        set { this.ScoreProperty.SetValue(value); }
    }

    readonly Property<string> _privateBackSpriteNameProperty = new Property<string>();
    public Property<string> BackSpriteNameProperty
    {
        get { return _privateBackSpriteNameProperty; }
    }
    public string BackSpriteName
    {
        get { return this.BackSpriteNameProperty.GetValue(); }
        set { this.BackSpriteNameProperty.SetValue(value); }
    }

    readonly Property<int> _privateIndexProperty = new Property<int>();
    public Property<int> IndexProperty
    {
        get { return _privateIndexProperty; }
    }
    /// <summary>
    /// The row's position, bound as an int.
    /// </summary>
    public int Index
    {
        get { return this.IndexProperty.GetValue(); }
        set { this.IndexProperty.SetValue(value); }
    }
}
