/*
 * Plays a smoke effect once, with one random seed shared by the first particle system of every
 * copy, and destroys the object when Life reaches -2, which is 17 seconds at the default 15.
 */
using UnityEngine;

public class EntityTurretSmokeScript : WorldEntityBehaviour {
    public float Life = 15f;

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

        Life -= Time.deltaTime;
        if (Life <= -2) {
            Destroy(gameObject);
        }
    }
}
