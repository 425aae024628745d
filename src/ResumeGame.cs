/*
 * Publishes ResumePlay when the Button on this GameObject is clicked, which unpauses every
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumeGame : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickedResumeGame);
    }

    void ClickedResumeGame() {
        EventBus.Publish<ResumePlay>(new ResumePlay());
    }
}
