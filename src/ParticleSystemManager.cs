using UnityEngine;

public class ParticleSystemManager : MonoBehaviour {
    /// <summary>
    /// Number of particles to spawn at a point
    /// </summary>
    [SerializeField]
    private int particlesPerLocation = 2;

    private ParticleSystem ps;
    /// <summary>
    /// Save an instance gradient so we don't always have to use up more memory
    /// </summary>
    private Gradient gradient;
    private ParticleSystem.TrailModule trail;
    private Subscription<SpawnParticles> subParticles;

    void Start() {
        ps = GetComponent<ParticleSystem>();
        subParticles = EventBus.Subscribe<SpawnParticles>(_OnSpawnParticle);
        gradient = new Gradient();
        
    }

    private void OnDestroy() {
        EventBus.Unsubscribe<SpawnParticles>(subParticles);
    }

    private void _OnSpawnParticle(SpawnParticles sp) {
        // One shared particle system is moved to each requested point and emits there.
        transform.position = sp.position;
        transform.forward = sp.normal;
        // The colour applies to particles emitted after it is set, so each burst takes its own
        // event's colour.
        ps.startColor = sp.color;

        ps.Emit(particlesPerLocation);
    }
}
