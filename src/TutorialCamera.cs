/*
 * Switches UI events for layer 11 on or off by setting or clearing bit 11 of the UI camera's event
 * mask. Awake clears that bit while the tutorial is running, so objects on layer 11 get no input.
 */
using UnityEngine;

public class TutorialCamera : MonoSingleton<TutorialCamera>
{

    UICamera uiCamera;
    void Awake()
    {
        uiCamera = GetComponent<UICamera>();

        if (MonoSingleton<TutorialManager>.inst.IsInTurorial)
        {
            uiCamera.eventReceiverMask.value &= ~(1 << 11);
        }
    }

    public void DisBlockGUI()
    {
        uiCamera.eventReceiverMask |= 1 << 11;
    }

    public void BlockGUI()
    {
        uiCamera.eventReceiverMask.value &= ~(1 << 11);
    }


    public override void Release()
    {

    }

}
