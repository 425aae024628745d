/*
 * Publishes ModifyPlayerSpeed every physics step that a non-Drawable collider stays inside the
 * trigger.
 */
using UnityEngine;

public class IsSpeedBoost : MonoBehaviour
{
    [SerializeField] private float speedModifier = 2;

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Drawable") { return; }
        EventBus.Publish(new ModifyPlayerSpeed(speedModifier));
    }
}
