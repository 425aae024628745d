/*
 * Loads the GameScene scene when the Button on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ClickedPlay);
    }

    void ClickedPlay() {
        SceneManager.LoadScene("GameScene");
    }
}
