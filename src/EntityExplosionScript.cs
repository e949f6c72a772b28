/*
 * Plays an explosion effect on all of the entity's copies, starting each copy's first particle
 * system once with a shared random seed so the copies match.
 */
using UnityEngine;

public class EntityExplosionScript : WorldEntityBehaviour {
    public float Life = 4f;

    public AudioSource AudioExplosion;

    private bool particlesTriggered = false;

    protected override void EntityStart() {
        
    }

    protected override void EntityUpdate() {
        if (!particlesTriggered) {
            uint randomSeed = (uint)UnityEngine.Random.Range(0, 65536);
            All((tf) => {
                tf.GetComponentsInChildren<ParticleSystem>()[0].randomSeed = randomSeed;
                tf.GetComponentsInChildren<ParticleSystem>()[0].Play();
            });
            particlesTriggered = true;
        }

        All((tf) => {
            // Intensity is Life / 2: 2 at spawn and 0 after four seconds. The object lives two
            // more seconds, until Life reaches -2.
            tf.GetComponentsInChildren<Light>()[0].intensity = Life / 2;
        });

        Life -= Time.deltaTime;
        if (Life <= -2) {
            Destroy(gameObject);
        }
    }
}
