/*
 * On click, unpauses, unlocks the cursor, announces QuitToMenu and loads MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReturnToMainMenu : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickedMainMenu);
    }

    void ClickedMainMenu() {
        // This comes first so that Time.timeScale is back at 1, because it persists across scene
        // loads.
        EventBus.Publish<ResumePlay>(new ResumePlay());
        Cursor.lockState = CursorLockMode.None;
        EventBus.Publish<QuitToMenu>(new QuitToMenu());
        SceneManager.LoadScene("MainMenu");
    }
}
