using UnityEngine;

/// <summary>
/// Runs one game: feeds the HUD, raises the alerts and ends the game when the driller overheats or
/// the Devourer reaches it.
/// </summary>
public class MainGameLogic : MonoSingleton<MainGameLogic>
{
    public bool PauseMainGame;
    public GameObject m_driller;
    public DrillerControl drillControl;
    public DevourererLogic devourer;
    public bool IsLevellingUp;

    float heatWarning = 0.8f;
    float powerWarningDistance = 5f;
    int goldRatioStep = 200;
    int lavaExplosionTimes;

    void Start()
    {
        // The grip the player holds at the start is the neutral one.
        FlightAcceleration.setNeutralVector();
        AddListener("LavaExplosion", LavaExplosion);
        if (MonoSingleton<TutorialManager>.inst.IsInTurorial)
        {
            MonoSingleton<TutorialManager>.inst.NextStep();
            Messenger<bool>.Broadcast("ShowTopPanel", false);
        }
    }

    void Update()
    {
        if (PauseMainGame)
        {
            return;
        }
        Player player = MonoSingleton<PlayerInfo>.inst.player;
        int depth = drillControl.Depth;
        float heat = drillControl.CurrentHeat / drillControl.MaxHeat;
        float gap = devourer.transform.position.y - m_driller.transform.position.y;
        bool heatWarn = heat >= heatWarning;
        bool powerWarn = gap < powerWarningDistance;

        InGamePanel.inst.Refresh(player.Gold, player.Diamond, depth, (float)(depth % goldRatioStep) / goldRatioStep, heat,
            MonoSingleton<LoadData>.inst.GetGoldRatio(depth), heatWarn, powerWarn);
        MonoSingleton<AudioManager>.inst.Alert(heatWarn || powerWarn);

        if (heat >= 1f || gap <= 0)
        {
            GameOver(depth);
        }
    }

    void LavaExplosion()
    {
        lavaExplosionTimes++;
    }

    void GameOver(int depth)
    {
        PauseMainGame = true;
        Messenger.Broadcast("PlayerDestroy");
        MonoSingleton<GameCenterLogic>.inst.PostScore(depth);
        MonoSingleton<GameCenterLogic>.inst.PostLavaExplosionTimes(lavaExplosionTimes);
        MonoSingleton<GameCenterLogic>.inst.GetAchievement_Depth(depth);
        MonoSingleton<PlayerInfo>.inst.SaveData();
    }

    /// <summary>
    /// The game-over panel's revive button: the driller cools down and the game goes on.
    /// </summary>
    public void Revive()
    {
        PauseMainGame = false;
        Messenger.Broadcast("Revive");
    }

    /// <summary>
    /// The game-over panel's menu button.
    /// </summary>
    public void BackToMenu()
    {
        MonoSingleton<LoadLevel>.inst.LoadLevelTo("Level2");
    }

    public override void Release()
    {
        RemoveListener("LavaExplosion", LavaExplosion);
    }
}
