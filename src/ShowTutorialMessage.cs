using UnityEngine;

/// <summary>
/// Show a tutorial message when the player walks into the clicker.
/// </summary>
public class ShowTutorialMessage : MonoBehaviour {
    [SerializeField]
    private string message = "TUTORIAL REPLACE ME";
    [SerializeField]
    private KeyCode keyToWaitFor;

    /// <summary>
    /// show only once per level
    /// </summary>
    private bool triggered;

    private void Start() {
        triggered = false;
    }

    private void OnTriggerEnter (Collider other) {
        // The flag resets only in Start, so the toast is published once per scene load however
        // often the player re-enters.
        if (other.tag == "Player" && !triggered) {
            triggered = true;
            EventBus.Publish<ToastRequest>(new ToastRequest(message, new Color32(0, 127, 255, 255), true, keyToWaitFor));          
        }
    }
}
