/*
 * Enlarges an orthographic camera's view by one unit on screens narrower than a fixed
 * width-to-height ratio, then scrolls it downward one unit per second.
 */
using UnityEngine;


public class CameraAutoMove : MonoBehaviour
{
    float ratio;
    float orgOrthographicSize;
    float iphone5Ratio = 0.5633803f;
    // Use this for initialization
    void Start()
    {
        ratio = (float)Screen.width / (float)Screen.height;

        orgOrthographicSize = GetComponent<Camera>().orthographicSize;

        // For example, a 1080x2340 screen gives 0.4615, below 0.5634, so its size grows by one.
        if (ratio < iphone5Ratio)
        {
            GetComponent<Camera>().orthographicSize = orgOrthographicSize+1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime);
    }
}
