using UnityEngine;

/// <summary>
/// Carries whichever body is inside the trigger along with the parent platform, keeping its offset
/// captured during the last physics step.
/// </summary>
public class MovePlayerWithPlatform : MonoBehaviour
{
    GameObject player;
    Vector3 offset;

    private void Start()
    {
        player = null; // Not colliding with any object so don't move the player
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Drawable") { return; }
        // Any collider that isn't Drawable is taken as the player, and the last one to report here
        // wins.
        player = other.gameObject; //Colliding with the player, store it in 'player'
        //Store the amount the player move away by to be used when moved back
        offset = player.transform.position - transform.parent.position;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Drawable") { return; }
        player = null; // Player is nolonger colliding with the object so stop moving the player with the object
    }

    private void LateUpdate()
    {
        if (player != null)
        {
            //Move the player by how much the object has moved
            player.transform.position = transform.parent.position + offset;
        }

    }
}
