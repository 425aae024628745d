using UnityEngine;

/// <summary>
/// Handles pausing of the game at either the press of Escape or a Resume event.
/// </summary>
public class EscapeManager : MonoBehaviour {
    /// <summary>
    /// Paused state of the game (Is the game currently paused)
    /// </summary>
    private bool paused;
    /// <summary>
    /// Escape menu prefab reference. Expected to be a top-level child of the main camera
    /// </summary>
    [SerializeField]
    private GameObject escapeMenu;

    private Subscription<PausePlay> subPause;
    private Subscription<ResumePlay> subResume;

    void Start() {
        subPause = EventBus.Subscribe<PausePlay>(_OnPauseGame);
        subResume = EventBus.Subscribe<ResumePlay>(_OnResumeGame);
    }

    void Update() {
        // Escape only publishes; the state changes in the handlers, so the Resume button and
        // Escape keep the paused flag in step.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (paused) { //Game is currently paused
                EventBus.Publish<ResumePlay>(new ResumePlay());
            }
            else {
                EventBus.Publish<PausePlay>(new PausePlay());
            }
        }
    }

    void _OnResumeGame(ResumePlay rp) {
        Time.timeScale = 1f;
        paused = false;
        escapeMenu.SetActive(false);
        Debug.Log("Unpaused the game");
    }

    void _OnPauseGame(PausePlay pp) {
        escapeMenu.SetActive(true);
        paused = true;
        // At time scale 0 physics and scaled motion stop, but Update still runs, so Escape can
        // still unpause.
        Time.timeScale = 0f;

        Debug.Log("Paused the game");
    }

    private void OnDestroy() {
        EventBus.Unsubscribe<ResumePlay>(subResume);
        EventBus.Unsubscribe<PausePlay>(subPause);
    }
}
