/*
 * Caps the frame rate at 60 in Awake, before any Start runs.
 */
using UnityEngine;

public class ZALVATOHelper : MonoBehaviour
{
    private void Awake()
    {
        ConfigureGame();
    }

    private void ConfigureGame()
    {
        Debug.Log("Setting desired framerate to 60fps. Disabling vsync.");
        Application.targetFrameRate = 60;
        // Unity ignores targetFrameRate while vSyncCount is above zero, so vSync is turned off.
        QualitySettings.vSyncCount = 0;
    }
}
