/// <summary>
/// The saved player. PlayerInfo saves and loads every string and int property under its own name,
/// so strings start empty rather than null.
/// </summary>
public class Player
{
    public int Gold { get; set; }
    public int Diamond { get; set; }
    public int FinishTutorial { get; set; }
    public string PlayerId { get; set; }
    public int GameTime { get; set; }
    public string LastShareDate { get; set; }
    public int ShareTime { get; set; }
    public int BoughtIap { get; set; }

    // Equipped levels, 1-based.
    public int DrillLevel { get; set; }
    public int EngineLevel { get; set; }
    public int FridgeLevel { get; set; }
    public int LaserLevel { get; set; }

    // Highest level bought of each unit.
    public int DrillBoughtLevel { get; set; }
    public int EngineBoughtLevel { get; set; }
    public int FridgeBoughtLevel { get; set; }
    public int LaserBoughtLevel { get; set; }

    public Player()
    {
        PlayerId = string.Empty;
        LastShareDate = string.Empty;
        DrillLevel = EngineLevel = FridgeLevel = LaserLevel = 1;
        DrillBoughtLevel = EngineBoughtLevel = FridgeBoughtLevel = LaserBoughtLevel = 1;
    }
}
