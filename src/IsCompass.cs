using UnityEngine;
using UnityEngine.UI;

public class IsCompass : MonoBehaviour
{
    [SerializeField] private Transform player;
    private RawImage compass; // The compass texture

    // Start is called before the first frame update
    void Start()
    {
        compass = GetComponent<RawImage>();
    }

    // Update is called once per frame
    void Update()
    {
        // The x offset of the UV rect wraps once per full turn. Example: a yaw of 90 degrees
        // scrolls the compass by 0.25.
        compass.uvRect = new Rect(player.localEulerAngles.y / 360, 0f, 1f, 1f); // Update the compass uv rect according to the player's FPS rotation
    }
}
