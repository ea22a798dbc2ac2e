/*
 * Keeps a UI arrow above the drill: each frame it takes the point 2 units up in the drill's local
 * space, projects it to the screen with the main camera, and maps it back into the UI camera's
 * world space at z 10.
 */
using UnityEngine;

public class TutorialBuildArrow : MonoBehaviour
{

    private DrillerControl drillerControl;

	// Use this for initialization
	void Start () {
        drillerControl = MonoSingleton<MainGameLogic>.inst.drillControl;
	}
	
	// Update is called once per frame
	void Update () {

        if (drillerControl != null)
        {
            Vector3 pos = drillerControl.transform.TransformPoint(0, 2, 0);

            Vector3 screenPoint = Camera.main.WorldToScreenPoint(pos);
            Vector3 realPos = UICamera.currentCamera.ScreenToWorldPoint(screenPoint);
            realPos.z = 10;
            transform.position = realPos;
        }
	
	}
}
