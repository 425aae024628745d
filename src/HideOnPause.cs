/*
 * Hides this canvas's GameObject on PausePlay and shows it again on ResumePlay, dropping both
 * subscriptions when destroyed.
 */
using UnityEngine;

public class HideOnPause : MonoBehaviour
{
    private Canvas canvas;
    private Subscription<PausePlay> subPause;
    private Subscription<ResumePlay> subResume;

    // Start is called before the first frame update
    void Start()
    {
        subPause = EventBus.Subscribe<PausePlay>(_OnGamePause);
        subResume = EventBus.Subscribe<ResumePlay>(_OnGameResume);
        canvas = GetComponent<Canvas>();
    }
    private void _OnGamePause(PausePlay p)
    {
        // Deactivating does not destroy the component, so its ResumePlay subscription still runs
        // and can reactivate it.
        canvas.gameObject.SetActive(false);
    }

    private void _OnGameResume(ResumePlay r)
    {
        canvas.gameObject.SetActive(true);
    }

    // Event Bus cleanup
    void OnDestroy()
    {
        EventBus.Unsubscribe(subResume);
        EventBus.Unsubscribe(subPause);
    }
}
