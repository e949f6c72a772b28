/*
 * Shows a laser strike effect: it starts each copy's first particle system once with a shared seed
 * and drives each copy's first light from Life.
 */
using UnityEngine;

public class EntityLaserStrikeScript : WorldEntityBehaviour {
    public float Life = 2f;

    private bool particlesTriggered;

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
            // Intensity Life / 2 falls from 1 to 0 over two seconds. The object stays until Life
            // hits -2, four seconds in all.
            tf.GetComponentsInChildren<Light>()[0].intensity = Life / 2;
        });

        Life -= Time.deltaTime;
        if (Life <= -2) {
            Destroy(gameObject);
        }
    }
}
