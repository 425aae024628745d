using System;
using UnityEngine;

public class CheckpointManager : MonoBehaviour {
    /// <summary>
    /// The position and rotation to place the player upon returning to checkpoint
    /// </summary>
    private Vector3 currCheckpointPos;
    private Quaternion currCheckpointRot;

    private Subscription<ReturnToCheckpoint> subRTC;
    private Subscription<SetNewCheckpoint> subSNC;

	void Start() {
        subRTC = EventBus.Subscribe<ReturnToCheckpoint>(_ResetPlayerToCheckpoint);
        subSNC = EventBus.Subscribe<SetNewCheckpoint>(_OnNewCheckpointSet);
        //set the first checkpoint as the player spawn
        currCheckpointPos = gameObject.transform.position;
        currCheckpointRot = gameObject.transform.rotation;
    }
	

	private void  OnDestroy()  {
        EventBus.Unsubscribe<ReturnToCheckpoint>(subRTC);
        EventBus.Unsubscribe<SetNewCheckpoint>(subSNC);
    }

    /// <summary>
    /// Move the player back to the current checkpoint
    /// </summary>
    /// <param name="rtc"></param>
    private void _ResetPlayerToCheckpoint(ReturnToCheckpoint rtc) {
        // The stored rotation is applied along with the position, so the player faces the
        // checkpoint's chosen direction.
        gameObject.transform.position = currCheckpointPos;
        gameObject.transform.rotation = currCheckpointRot;
    }

    /// <summary>
    /// Update the player checkpoint location. If it is not their first checkpoint
    /// notify them that they got a checkpoint
    /// </summary>
    /// <param name="snc"></param>
    private void _OnNewCheckpointSet (SetNewCheckpoint snc) {
        Debug.Log("Reached a checkpoint");
        // Re-entering the current checkpoint sends the same location, so its toast shows only on
        // the first arrival.
        if (currCheckpointPos != snc.teleportLocation) {
            //Send toast message out
            EventBus.Publish<ToastRequest>(new ToastRequest(snc.checkpointMsg));
        }
        //Send event and say they finished the game
        if (snc.lastCheckpoint) {
            // This sits outside the check above, so FinishedGame is published on every entry to
            // the last checkpoint.
            EventBus.Publish<FinishedGame>(new FinishedGame());
        }

        //Set new location
        currCheckpointPos = snc.teleportLocation;
        currCheckpointRot = snc.teleportRotation;
    }
}
