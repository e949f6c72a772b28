/*
 * Fades a laser beam out by lowering the alpha of every renderer on each copy, then destroys it
 * when its lifetime ends.
 */
using UnityEngine;

public class EntityLaserBeamScript : WorldEntityBehaviour {
    public float Life = 0.5f;

    public AudioSource AudioLaserBeam;

    private float currentLife = 0.5f;

    protected override void EntityStart() {
        currentLife = Life;
    }

    protected override void EntityUpdate() {
        currentLife -= Time.deltaTime;

        All((t) => {
            Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++) {
                Color c = renderers[i].material.color;
                // The alpha uses a fixed 0.5 divisor, so with the default Life it falls from 1 to
                // 0, and a longer Life starts above 1.
                c.a = currentLife / 0.5f;
                renderers[i].material.SetColor("_Color", c);
            }
        });

        if (currentLife <= 0) {
            Destroy(gameObject);
        }
    }
}
