/*
 * Pressing K saves a screenshot at four times screen resolution, numbering files from a
 * PlayerPrefs counter that persists between sessions.
 */
using UnityEngine;

public class CaptureScreen : MonoBehaviour {

    int screenshotNumber;

    void Start()
    {
        screenshotNumber = PlayerPrefs.GetInt("Screenshot", 1);
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown(KeyCode.K))
        {
            Application.CaptureScreenshot("Screenshot" + screenshotNumber++ + ".png", 4);
            PlayerPrefs.SetInt("Screenshot", screenshotNumber);
        }
	}
}
