/*
 * Saves a screenshot into Screenshots each time space is pressed, named by the current time so the
 * files sort in order.
 */
using UnityEngine;
using System;

public class ScreenShotter : MonoBehaviour {
    private void TakeScreenshot () {
        Application.CaptureScreenshot(string.Format(
            "Screenshots/Screenshot{0}.png",
            DateTime.Now.ToString("yyyyMMddHHmmssffff")
        ));
    }
    private void Update () {
        if (Input.GetKeyDown("space")) {
            TakeScreenshot();
        }
    }
}
