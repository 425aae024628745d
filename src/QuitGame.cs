/*
 * Quits the application when the Button on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickedQuit);
    }

    void ClickedQuit() {
        Application.Quit();
    }
}
