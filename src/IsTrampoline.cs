/*
 * Launches a rigidbody that enters the trigger from the upper side and is not tagged "Drawable",
 * then publishes a TrampolineEvent.
 */
using UnityEngine;

public class IsTrampoline : MonoBehaviour
{
    [SerializeField] private float power = 20f;

    private void OnTriggerEnter(Collider other)
    {
        // A positive dot product means the entering object lies on the side that the trampoline's
        // up axis points to; entries from below are ignored.
        if (Vector3.Dot(transform.up, other.transform.position - transform.position) > 0)
        {
            Rigidbody orb = other.GetComponent<Rigidbody>();
            if (orb != null && other.tag != "Drawable")
            {
                // The whole velocity is replaced, so horizontal motion is zeroed and the launch is
                // straight up in world space.
                orb.velocity = Vector3.up * power;
                EventBus.Publish(new TrampolineEvent(this.transform.position));
            }
        }
    }
}
