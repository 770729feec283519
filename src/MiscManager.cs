/*
 * Each Update counts frames and elapsed time, and when isFPS is set it writes the average frames
 * per second to fpsLabel about four times a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiscManager : MonoBehaviour {

    float updateRate = 4f;  // 4 updates per sec
    int frameCount;
    float dt;
    float fps;

    public Text fpsLabel;

    public bool isFPS;

    private void Update()
    {
        if (isFPS == true)
        {
            frameCount++;
            dt += Time.deltaTime;

            // The window is 1 / updateRate = 0.25 s; for example, 16 frames over 0.26 s gives fps
            // ≈ 61.54.
            if (dt > 1.0f / updateRate)
            {
                fps = frameCount / dt;
                frameCount = 0;
                // Subtracting the window instead of zeroing dt keeps the overshoot, so the update
                // timing does not drift.
                dt -= 1.0f / updateRate;

                // fpsLabel must be assigned whenever isFPS is on.
                fpsLabel.text = "FPS: " + fps.ToString("F2");
            }
        }
    }

    public static void DebugLog(object obj, eLogType type = eLogType.TYPE_DEFAULT)
    {
        if (Debug.isDebugBuild == true)
        {
            switch (type)
            {
                case eLogType.TYPE_WARNING:
                    break;
                case eLogType.TYPE_ERROR:
                    break;
                default:
                    break;
            }
        }
    }
}
