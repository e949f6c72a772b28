/*
 * Flies an enemy saucer each frame: it spins the light ring on every copy, crashes if it sinks to
 * the terrain, and rams the ship if within one unit of the camera. Otherwise it steers toward
 * TargetPosition. That target is reset when an obstacle lies ahead, or, once
 * ChangeTargetPositionCooldown expires, set to a random point or the player's position.
 */
using UnityEngine;

public class EntitySaucerScript : WorldEntityBehaviour {
    public float Health = 1000;
    public Vector3 TargetPosition = new Vector3(0, 0, 0);
    public float SpeedHorz = 4;
    public float SpeedVert = 2;
    public float ChangeTargetPositionCooldown;

    protected override void EntityStart() {

    }

    protected override void EntityUpdate() {
        All(t => {
            t.Find("Light Ring").transform.Rotate(Vector3.up, Time.deltaTime * 1000);
        });

        // The retarget timer goes through World.Cooldown each frame before World.IsCool reads it
        // below.
        World.Cooldown(ref ChangeTargetPositionCooldown);

        if (Health > 0) {
            if (Entity.Position.y < World.TerrainMain.SampleHeight(Entity.ObjectC.transform.position) + 0.25f) {
                // Setting Health to -1 keeps the crash branch from running again on a later frame.
                Health = -1;
                Entity.Destroy();
                World.CreateExplosion(Entity.ObjectC.transform.position, Quaternion.identity);
                World.JitterShip(1f);
                Entity.UpdatePositions();
                return;
            }
        }

        if (Mathf.Abs((World.PrimaryCamera.transform.position - Entity.ObjectC.transform.position).magnitude) < 1) {
            Health = -1;
            Entity.Destroy();
            World.CreateExplosion(Entity.ObjectC.transform.position, Quaternion.identity);

            World.DamageShip(300, true);
            World.JitterShip(15f);
            World.ShipActivePitch = UnityEngine.Random.Range(-8f, 8f);
            World.ShipActiveRoll = UnityEngine.Random.Range(-8f, 8f);
            World.ShipActiveYaw = UnityEngine.Random.Range(-8f, 8f);
            World.ShipActiveLateralThrust = UnityEngine.Random.Range(-8f, 8f);
            World.ShipActiveVerticalThrust = UnityEngine.Random.Range(-8f, 8f);
        }
        else {
            RaycastHit hit;
            bool goingToHit = Physics.Linecast(Entity.Position, Vector3.Lerp(Entity.Position, TargetPosition, 0.25f), out hit);

            if (Entity.Position.y > 40) {
                // Above height 40 the saucer sinks at 4 units per second instead of retargeting,
                // and the axis thrust below still applies.
                Entity.Position += -Vector3.up * 4 * Time.deltaTime;
            }
            else if (goingToHit) {
                if (hit.distance > 4) {
                    TargetPosition = new Vector3(TargetPosition.x, TargetPosition.y + 5, TargetPosition.z);

                    ChangeTargetPositionCooldown = 0.5f;
                }
                else {
                    // A near obstacle (4 units or less) mirrors the target through the origin in x
                    // and z, turning the saucer away; a farther one lifts the target by 5.
                    TargetPosition = new Vector3(-TargetPosition.x, TargetPosition.y, -TargetPosition.z);
                    ChangeTargetPositionCooldown = 0.25f;
                }
            }
            else {
                if (World.IsCool(ChangeTargetPositionCooldown)) {
                    // The saucer wanders to a random point when the ship is off, destroyed or over
                    // 50 units away; otherwise it chases the player, retargeting every 0.1 s.
                    if (!World.ShipSystemsOn || World.ShipDestroyed || Entity.DistanceToPlayer() > 50) {
                        TargetPosition = new Vector3(UnityEngine.Random.Range(-100f, 100f), UnityEngine.Random.Range(15f, 40f), UnityEngine.Random.Range(-100f, 100f));
                        ChangeTargetPositionCooldown = UnityEngine.Random.Range(0.5f, 4);
                    }
                    else {
                        TargetPosition = World.PlayerPosition;
                        ChangeTargetPositionCooldown = 0.1f;
                    }
                }
            }

            // Each axis moves at full speed toward the target, so the saucer travels diagonally at
            // 4 units per second in x and z and 2 in y. An axis exactly level with the target
            // moves in the negative direction.
            float xThrust = TargetPosition.x > Entity.Position.x ? SpeedHorz : -SpeedHorz;
            float verticalThrust = TargetPosition.y > Entity.Position.y ? SpeedVert : -SpeedVert;
            float zThrust = TargetPosition.z > Entity.Position.z ? SpeedHorz : -SpeedHorz;
            Entity.Position += new Vector3(xThrust, verticalThrust, zThrust) * Time.deltaTime;

            if (Entity.Position.y < 15) {
                Entity.Position = new Vector3(Entity.Position.x, 15, Entity.Position.z);
            }
        }

        Entity.UpdatePositions();
    }
}
