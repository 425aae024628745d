using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows each ToastRequest at the bottom of the HUD in its colour, one at a time in the order they
/// came. A request that waits for a key stays until that key is pressed; any other goes after
/// showTime seconds. Then the text is cleared and the next one shows.
/// </summary>
public class ToastManager : MonoBehaviour
{
    [SerializeField]
    private float showTime = 3f; // Seconds that a toast which waits for no key stays on screen
    private TextMeshProUGUI toastText;
    private Queue<ToastRequest> waiting = new Queue<ToastRequest>();
    private ToastRequest showing;
    private float shownAt;
    private Subscription<ToastRequest> subToast;

    void Start()
    {
        toastText = GetComponent<TextMeshProUGUI>();
        toastText.text = "";
        subToast = EventBus.Subscribe<ToastRequest>(_OnToastRequest);
    }

    void Update()
    {
        if (showing != null && (showing.waitForKey ? Input.GetKeyDown(showing.keyToWaitFor) : Time.time - shownAt >= showTime))
        {
            showing = null;
            toastText.text = "";
        }
        if (showing == null && waiting.Count > 0)
        {
            showing = waiting.Dequeue();
            shownAt = Time.time;
            toastText.text = showing.message;
            toastText.color = showing.color;
        }
    }

    void OnDestroy()
    {
        EventBus.Unsubscribe(subToast);
    }

    private void _OnToastRequest(ToastRequest tr)
    {
        waiting.Enqueue(tr);
    }
}
