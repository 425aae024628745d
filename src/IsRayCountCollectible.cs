/*
 * Any collider entering the trigger publishes a RayCountCollectible with this ray count, then
 * destroys the pickup so it counts once.
 */
using UnityEngine;

public class IsRayCountCollectible : MonoBehaviour
{
    [SerializeField] private int raycasts = 2;

    private void OnTriggerEnter(Collider other)
    {
        EventBus.Publish(new RayCountCollectible(raycasts, this.transform.position));
        Destroy(this.gameObject);
    }

}
