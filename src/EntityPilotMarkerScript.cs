/*
 * Drives a stranded pilot while the game is in LandedMode with ship systems off and the marker is
 * within ToWorldUnits(2000). Beyond ToWorldUnits(1) the pilot walks toward the camera along the
 * terrain. Once near, it knocks while the airlock is closed, and with the airlock open it plays
 * footsteps until the rescue completes.
 */
using UnityEngine;

public class EntityPilotMarkerScript : WorldEntityBehaviour {
    private float knockCooldown;
    private float stepCooldown;
    private int knockCount = 5;
    private int stepCount = 4;

    protected override void EntityStart() {
        
    }

    protected override void EntityUpdate() {
        if (World.ActiveMode.GetType() == typeof(LandedMode) &&
            !World.ShipSystemsOn &&
            Entity.DistanceToPlayer() < World.ToWorldUnits(2000)) {
            if (Entity.DistanceToPlayer() < World.ToWorldUnits(1)) {
                if (World.ShipAirlockOpen) {
                    if (World.Cooldown(ref stepCooldown)) {
                        World.AudioPilotFootstep.Play();
                        // The fourth step that passes the cooldown rescues the pilot: it adds 500
                        // shields up to the maximum, updates stats, closes the airlock and removes
                        // the marker.
                        if (--stepCount == 0) {
                            World.ShowGoodMessage("Pilot rescued!");

                            World.ShipShields += 500;
                            if (World.ShipShields > World.ShipMaxShields) {
                                World.ShipShields = World.ShipMaxShields;
                            }

                            World.StatPilotsRescued += 1;
                            World.StatScore += 200;

                            World.ShipAirlockOpen = false;
                            World.AudioShipAirlockClosed.Play();

                            Entity.Destroy();
                        }
                        else {
                            stepCooldown = 0.5f + UnityEngine.Random.Range(-0.05f, 0.05f);
                        }
                    }
                }
                else {
                    if (World.Cooldown(ref knockCooldown)) {
                        World.AudioPilotKnock.Play();

                        if (--knockCount == 0) {
                            knockCooldown = 2.5f;
                            // Knocks come in bursts 0.5 to 0.8 s apart, with a 2.5 s pause after
                            // each burst. The first burst has 5 knocks; since int Random.Range
                            // excludes its upper bound, later bursts have 4.
                            knockCount = UnityEngine.Random.Range(4, 5);
                        }
                        else {
                            knockCooldown = 0.6f + UnityEngine.Random.Range(-0.1f, 0.2f);
                        }
                    }
                }
            }
            else {
                // The pilot moves 1 unit per second, and its height is taken from the terrain so
                // it stays on the ground.
                Vector3 target = Vector3.MoveTowards(Entity.ObjectC.transform.position, World.PrimaryCamera.transform.position, 1 * Time.deltaTime);

                target.y = World.TerrainMain.SampleHeight(new Vector3(target.x, 0, target.z));
                Entity.ObjectC.transform.position = target;

                Entity.UpdatePositions();
            }
        }
    }
}
