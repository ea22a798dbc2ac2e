/*
 * Drives the in-game HUD. Refresh writes gold, diamond, distance, bar values, the multiplier text
 * and warning flags into the InGameModel that Awake binds to the view. The turn buttons
 * rebroadcast press and release as TurnLeft and TurnRight events, first advancing the tutorial if
 * it is waiting for an arrow press. ShowTopPanel dims the top panel to half alpha when it is
 * hidden.
 */
using UnityEngine;

public class InGamePanel : MonoSingleton<InGamePanel>
{
    public UIProgressBar depthBar;
    public UIProgressBar goldBar;
    public UIProgressBar heatBar;
    public UIPlayTween goldDoubleTween;

    public GameObject m_driller;
    GameObject devourer;

    public Camera UICamera;

    public NguiRootContext View;
    public InGameModel Context;

    public UIPanel topPanel;

    float maxDevourerDis = 100f;
    float maxDevourerDisInUI = 250f;

    void Awake() {
        Context = new InGameModel();
        View.SetContext(Context);
        Messenger<bool>.AddListener("ShowTopPanel", ShowTopPanel);
    }

    public override void Release() 
    {
        Messenger<bool>.RemoveListener("ShowTopPanel", ShowTopPanel);
    }

    void Start()
    {
        devourer = GameObject.Find("Devourer");
        // Replaces any value assigned in the Inspector with the driller held by MainGameLogic.
        m_driller = MainGameLogic.inst.m_driller;
    }

    public void Refresh(int gold, int diamond ,int distance, float goldBarValue, float heatBarValue, float goldRatio, bool heatWarn, bool powerWarn)
    {
        Context.Gold = gold;
        Context.Diamond = diamond;
        Context.Distance = distance;

        // While levelling up, the gold bar is shown full whatever value is passed.
        if (MainGameLogic.inst.IsLevellingUp)
        {
            Context.GoldBarValue = 1;
        }else
        {
            Context.GoldBarValue = goldBarValue;
        }
        Context.HeatBarValue = heatBarValue;
        // The popup fires only when the multiplier changes to something other than 1. Going from
        // "x 1" to 2 shows "X 2" once. Later calls with 2 match "x 2" and do nothing, and a drop
        // back to 1 updates the text silently.
        if (Context.GoldRatio != "x " + goldRatio && goldRatio != 1f)
        {
            TextPanel.inst.ShowGold("X " + goldRatio);
            goldDoubleTween.Play(true);
        }
        Context.GoldRatio = "x " + goldRatio;
        Context.VisableHeatWarning = heatWarn;
        Context.VisablePowerWarning = powerWarn;
    }

    public void BtnTurnLeftPress()
    {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnLeft", true);
    }

    public void BtnTurnLeftRelease()
    {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnLeft", false);
    }

    public void BtnTurnRightPress()
    {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnRight", true);
    }

    public void BtnTurnRightRelease() 
    {
        TutorialTrigger();
        Messenger<bool>.Broadcast("TurnRight", false);
    }

    void TutorialTrigger()
    {
        // Only advances when the tutorial sits on the arrow-press step, so calls from presses or
        // releases at any other step leave it alone.
        if (TutorialManager.inst.CurrentStep == TutorialSteps.step_pressArrowBtn)
        {
            TutorialManager.inst.NextStep();
        }
    }

    void ShowTopPanel(bool isShow)
    {
        this.topPanel.alpha = isShow ? 1 : 0.5f;
    }

}
