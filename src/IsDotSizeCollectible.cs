/*
 * Any collider entering the trigger publishes a DotSizeCollectible with this size increase, then
 * destroys the pickup so it counts once.
 */
using UnityEngine;

public class IsDotSizeCollectible : MonoBehaviour
{
    [SerializeField] private int size_increase = 5;

    private void OnTriggerEnter(Collider other)
    {
        EventBus.Publish(new DotSizeCollectible(size_increase, this.transform.position));
        Destroy(this.gameObject);
    }

}
