using UnityEngine;

public class SetCheckpoint : MonoBehaviour {
    [SerializeField]
    private string checkpointMsg = "REPLACE ME";
    [SerializeField]
    private Quaternion checkpointOrientation = Quaternion.identity;
    //If this object is the final checkpoint (if so, then set the flag bellow to true)
    [SerializeField]
    private bool lastCheckpoint;


    private void OnTriggerEnter (Collider other) {
        //Send an event that says this object is the newest checkpoint
        if (other.tag == "Player") {
            // The respawn point is 2 units above this trigger, so a checkpoint at y = 0 returns
            // the player to y = 2. Every entry publishes again.
            EventBus.Publish<SetNewCheckpoint>(
                 new SetNewCheckpoint((transform.position + Vector3.up * 2f), checkpointOrientation, checkpointMsg, lastCheckpoint));
        }
    }
}
