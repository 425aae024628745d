using UnityEngine;

public class HasSinosoidalMovement : MonoBehaviour
{
    [Header("0 = x, 1 = y, 2 = z")]
    [SerializeField]
    [Range(0, 2)]
    private int direction;  // 0 = x, 1 = y, 2 = z
    [SerializeField]
    private float magnitude = 5; // Maagnitude of the movement
    [SerializeField]
    private bool reverseDirection; // Mainly used if two sinusoidal platforms are next to each other and they need to move in conjunction with each other
    private float initialTime;

    private void Start()
    {
        initialTime = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        // cos(t) is the rate of change of sin(t), so adding cos * magnitude * deltaTime each frame
        // moves the platform along sin(t) * magnitude around its start point, about ±5 units at
        // the default.
        float val = (reverseDirection ? -Mathf.Cos(Time.time - initialTime) * magnitude * Time.deltaTime : Mathf.Cos(Time.time - initialTime) * magnitude * Time.deltaTime); // Amount to move platform given current time
        Vector3 pos = this.transform.position; // Current platform position
        if (direction == 0) { pos.x += val; }
        else if (direction == 1) { pos.y += val; }
        else if (direction == 2) { pos.z += val; }
        this.transform.position = pos;
    }
}
