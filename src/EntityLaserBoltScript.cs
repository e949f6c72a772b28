/*
 * Moves a player laser bolt forward each frame and tests it against every live entity that carries
 * a turret or saucer script. On a hit it subtracts Damage and either records a kill (message,
 * stats, explosion and a ship shake scaled by distance to the camera) or spawns a laser strike,
 * then destroys the bolt. The loop stops at the first hit, so one bolt damages one target. A bolt
 * that hits nothing advances, wraps x and z into the -100..100 range, and ends when it runs out of
 * Life or drops below the terrain.
 */
using UnityEngine;

public class EntityLaserBoltScript : WorldEntityBehaviour {
    public float Speed = 60f;
    public float Life = 3f;
    public float Damage = 100f;

    private float lastMoveDistance;

    protected override void EntityStart() {
        
    }

    protected override void EntityUpdate() {
        Life -= Time.deltaTime;
        // Lifetime is checked before any hit test, so an expired bolt never deals damage. The
        // default 3 s at Speed 60 covers 180 units.
        if (Life <= 0) { Destroy(gameObject); return; }

        bool destroyed = false;

        foreach (WorldEntity target in World.Entities) {
            if (!target.IsDestroyed()) {

                // The hit radius grows with the last frame's step so a fast bolt can't pass
                // through a target. It is capped at Speed/20 and floored at 1. At Speed 60, a
                // 1-unit step at 60 fps gives 1, and a 4-unit step at 15 fps gives 3. Before the
                // first move lastMoveDistance is 0, so the radius is 1.
                float targetRadius = Mathf.Max(Mathf.Min(Speed / 20f, lastMoveDistance), 1);

                if (target.ObjectC.GetComponent<EntityTurretScript>() != null) {
                    EntityTurretScript turret = target.ObjectC.GetComponent<EntityTurretScript>();

                    if (Mathf.Abs((target.ObjectC.transform.position - Entity.ObjectC.transform.position).magnitude) < targetRadius) {
                        turret.Health -= Damage;
                        if (turret.Health <= 0) {
                            Debug.Log($"Player destroyed Turret at {target.ObjectC.transform.position}");

                            World.ShowGoodMessage("Turret Destroyed");
                            World.StatEnemiesDestroyed += 1;
                            World.StatScore += 100;

                            World.CreateExplosion(target.ObjectC.transform.position, Quaternion.identity);
                            World.CreateEntity(World.PrefabTurretSmoke, target.ObjectC.transform.position, Quaternion.identity);
                            // The shake falls linearly with the target's distance to the camera:
                            // 10 units gives (1 - 0.2) * 15 = 12, and 50 or more gives 0.
                            World.JitterShip((1 - Mathf.Min(1, ((target.ObjectC.transform.position - World.PrimaryCamera.transform.position).magnitude / 50))) * 15);

                            target.Destroy();
                        }
                        else {
                            // The strike is placed one frame's travel back along the bolt's
                            // heading.
                            World.CreateLaserStrike((transform.position - transform.forward * Speed * Time.deltaTime), Quaternion.identity);
                        }


                        Entity.Destroy();
                        destroyed = true;
                        break;
                    }

                }
                else if (target.ObjectC.GetComponent<EntitySaucerScript>() != null) {
                    EntitySaucerScript saucer = target.ObjectC.GetComponent<EntitySaucerScript>();

                    if (Mathf.Abs((target.ObjectC.transform.position - Entity.ObjectC.transform.position).magnitude) < targetRadius) {
                        saucer.Health -= Damage;
                        if (saucer.Health <= 0) {
                            Debug.Log($"Player destroyed Saucer at {target.ObjectC.transform.position}");
                            World.ShowGoodMessage("Saucer Destroyed");
                            World.StatEnemiesDestroyed += 1;
                            World.StatScore += 250;
                            World.CreateExplosion(target.ObjectC.transform.position, Quaternion.identity);
                            World.JitterShip((1 - Mathf.Min(1, ((target.ObjectC.transform.position - World.PrimaryCamera.transform.position).magnitude / 50))) * 15);
                            // Killing a saucer restarts the saucer spawn cooldown at 70 to 110
                            // seconds.
                            World.SaucerSpawnCooldown = UnityEngine.Random.Range(70f, 110f);
                            target.Destroy();
                        }
                        else {
                            World.CreateLaserStrike((transform.position - transform.forward * Speed * Time.deltaTime), Quaternion.identity);
                        }

                        Entity.Destroy();
                        destroyed = true;
                        break;
                    }

                }

            }
        }

        if (!destroyed) {
            lastMoveDistance = (Speed * Time.deltaTime);
            transform.Translate(transform.forward * lastMoveDistance, Space.World);

            if (transform.position.x > 100) {
                // Wrapping shifts by the full 200-unit span, so x = 101 becomes -99.
                transform.position += new Vector3(-200, 0, 0);
            }
            if (transform.position.x < -100) {
                transform.position += new Vector3(200, 0, 0);
            }
            if (transform.position.z > 100) {
                transform.position += new Vector3(0, 0, -200);
            }
            if (transform.position.z < -100) {
                transform.position += new Vector3(0, 0, 200);
            }

            if (transform.position.y < World.TerrainMain.SampleHeight(transform.position)) {
                // The strike goes one step back, at the point the bolt moved from this frame.
                World.CreateLaserStrike(transform.position - transform.forward * lastMoveDistance, Quaternion.identity);
                Entity.Destroy();
            }
        }
    }
}
