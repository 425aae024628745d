using System;
using UnityEngine;

/// <summary>
/// Handles the camera lookings and the player orientation
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerView : MonoBehaviour {
    private float rotationX;
    [SerializeField]
    private Color finishBackgroundColor = Color.gray; //what color to set the background to when the player finishes the game
    private float lookXLimit = 80f;
    private bool paused;

    //Store the subscription tokens
    private Subscription<PausePlay> subPause;
    private Subscription<ResumePlay> subResume;
    private Subscription<FinishedGame> subFinish;
    private Subscription<ReturnToCheckpoint> subRTC;

    void Start() {
        // Locked for mouse look; pause unlocks the cursor and resume locks it again.
        Cursor.lockState = CursorLockMode.Locked;
        subPause = EventBus.Subscribe<PausePlay>(_OnGamePause);
        subResume = EventBus.Subscribe<ResumePlay>(_OnGameResume);
        subFinish = EventBus.Subscribe<FinishedGame>(_OnGameFinish);
        subRTC = EventBus.Subscribe<ReturnToCheckpoint>(_OnReturnToCheckpoint);
    }

    /// <summary>
    /// Rotate the player's look angles
    /// </summary>
    void Update() {
        // While paused, mouse input is ignored and both angles hold their last values.
        if (paused)
            return;
        //Get the difference and limit the vertical view to the look limit
        rotationX += -Input.GetAxis("Mouse Y") * GameUtilities.MouseSensitivity;
        // Keeps pitch within ±80 degrees so the view can't flip past straight up or down; e.g. 75
        // plus a 10 degree move clamps to 80.
        rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
        // Pitch goes on the camera alone and yaw on this object, so the body turns but never
        // tilts.
        Camera.main.transform.localRotation = Quaternion.Euler(rotationX, 0f, 0f);

        //Rotate orientation
        transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * GameUtilities.MouseSensitivity, 0f);
    }

    /// <summary>
    /// Stop updating based on player look when the player pauses
    /// </summary>
    /// <param name="p"></param>
    private void _OnGamePause(PausePlay p) {
        paused = true;
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Resume updating based on player look when player unpauses
    /// </summary>
    /// <param name="r"></param>
    private void _OnGameResume(ResumePlay r) {
        paused = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    /// <summary>
    /// Set the background color on game finish
    /// </summary>
    /// <param name="fg"></param>
    private void _OnGameFinish(FinishedGame fg) {
        Debug.Log("Finished Game!");
        Camera.main.backgroundColor = finishBackgroundColor;
    }

    /// <summary>
    /// When the player is sent to a checkpoint, reset the X rotation (Y rotation unimportant)
    /// </summary>
    /// <param name="rtc"></param>
    private void _OnReturnToCheckpoint(ReturnToCheckpoint rtc) {
        // Only pitch is stored here, so clearing it levels the view; yaw stays on the transform.
        rotationX = 0f;
    }

    private void OnDestroy() {
        // Unsubscribed so the bus never calls into this component once it is destroyed.
        EventBus.Unsubscribe<ResumePlay>(subResume);
        EventBus.Unsubscribe<PausePlay>(subPause);
        EventBus.Unsubscribe<FinishedGame>(subFinish);
        EventBus.Unsubscribe<ReturnToCheckpoint>(subRTC);
        paused = false; //ensure the game isn't paused outside of this scene
    }
}
