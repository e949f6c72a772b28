/*
 * Runs a ground turret that fires laser beams at the ship while the camera is within 40 units and
 * in clear line of sight. After sighting, it waits out noticePlayerCooldown, then fires every 2 to
 * 2.25 s and raises LockLevel every 1.5 s up to 6, each step narrowing its aim.
 */
using UnityEngine;

public class EntityTurretScript : WorldEntityBehaviour {
    public float Health = 1000;
    public int LockLevel = 0;

    private float laserCooldown;
    private float lockCooldown;
    private float noticePlayerCooldown;

    protected override void EntityStart() {
        // Random starting timers keep turrets from firing and locking in step.
        laserCooldown = UnityEngine.Random.Range(0f, 1f);
        lockCooldown = UnityEngine.Random.Range(0f, 3f);
        noticePlayerCooldown = UnityEngine.Random.Range(0f, 3f);
    }

    protected override void EntityUpdate() {
        if (World.ShipDestroyed) {
            LockLevel = 0;
            return;
        }
        World.Cooldown(ref laserCooldown);
        World.Cooldown(ref lockCooldown);
        World.Cooldown(ref noticePlayerCooldown);

        float distToCamera = Vector3.Distance(Entity.ObjectC.position, World.PrimaryCamera.transform.position);

        if (distToCamera < 40 && !Physics.Linecast(Entity.ObjectC.position + Entity.ObjectC.transform.up * 1, World.PrimaryCamera.transform.position)) {
            if (noticePlayerCooldown <= 0) {
                if (laserCooldown <= 0) {
                    Vector3 targetLock = TargetLockOffset();

                    // An offset under 2 units damages the ship, so hits grow likelier as LockLevel
                    // rises.
                    if (targetLock.magnitude < 2) {
                        World.JitterShip(4f);
                        World.DamageShip(500, true);
                    }

                    World.CreateLaserBeam(Entity.ObjectC.position, World.PrimaryCamera.transform.position - World.PrimaryCamera.transform.up * 1 + targetLock);
                    laserCooldown = 2 + UnityEngine.Random.Range(0f, 0.25f);
                }
                if (distToCamera < 40 && lockCooldown <= 0 && LockLevel < 6) {
                    lockCooldown = 1.5f;
                    LockLevel += 1;

                    if (LockLevel == 6) {
                        World.AudioTurretLockComplete.Play();
                    }
                    else {
                        World.AudioTurretLock.Play();
                    }
                }
            }
        }
        else {
            LockLevel = 0;
            // Losing sight clears the lock and sets a fresh 0.5 to 3 s delay before the turret can
            // fire again.
            noticePlayerCooldown = UnityEngine.Random.Range(0.5f, 3f);
        }
    }

    private Vector3 TargetLockOffset() {
        // Each axis gets a random offset from 0 to 3 * (6 - LockLevel) / 6: up to 3 at level 0, up
        // to 1.5 at level 3, and exactly 0 at level 6, which always passes the damage check.
        float offset = (6 - LockLevel) / 6f;
        return new Vector3(UnityEngine.Random.Range(0f, offset) * 3, UnityEngine.Random.Range(0f, offset) * 3, UnityEngine.Random.Range(0f, offset) * 3);
    }
}
