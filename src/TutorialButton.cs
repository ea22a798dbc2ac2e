/*
 * Moves its GameObject to layer 12 when an EnableTutorialStep message names its own step, and to
 * layer 11 for any other step; it subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {

    public string  step; 

	// Use this for initialization
    void Awake()
    {
        Messenger<string>.AddListener("EnableTutorialStep", SetTutorialButton);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("EnableTutorialStep", SetTutorialButton);
    }

    void SetTutorialButton( string _step )
    {
        if (step == _step)
        {
            gameObject.layer = 12;
        }
        else {
            gameObject.layer = 11;
        }
    }
	
}
