using UnityEngine;

/// <summary>
/// Walks the player through the tutorial until FinishTutorial is saved as 1.
/// </summary>
public class TutorialManager : MonoSingleton<TutorialManager>
{
    public TutorialSteps CurrentStep = TutorialSteps.none;

    public bool IsInTurorial
    {
        get { return MonoSingleton<PlayerInfo>.inst.player.FinishTutorial == 0; }
    }

    /// <summary>
    /// Moves to the next step and tells every hint and button its name; no hint matches the end.
    /// </summary>
    public void NextStep()
    {
        CurrentStep++;
        Messenger<string>.Broadcast("EnableTutorialStep", CurrentStep.ToString());
        if (CurrentStep == TutorialSteps.end)
        {
            MonoSingleton<PlayerInfo>.inst.player.FinishTutorial = 1;
            MonoSingleton<PlayerInfo>.inst.SaveData();
            TutorialCamera tutorialCamera = FindObjectOfType(typeof(TutorialCamera)) as TutorialCamera;
            if (tutorialCamera != null)
            {
                tutorialCamera.DisBlockGUI();
            }
            Messenger<bool>.Broadcast("ShowTopPanel", true);
        }
    }

    public override void Release()
    {
    }
}
