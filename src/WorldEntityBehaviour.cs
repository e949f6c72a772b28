/*
 * Base class for world entity scripts: Start runs EntityStart, and each Update runs EntityUpdate
 * only when World is set and the active mode allows entity processing. All, IsAll and IsAny apply
 * a function to the entity's nine transforms, ObjectC through ObjectSE, in a fixed order.
 */
using UnityEngine;

public abstract class WorldEntityBehaviour : MonoBehaviour {
    public WorldEntity Entity;
    public WorldScript World;

    protected abstract void EntityStart();

    protected abstract void EntityUpdate();

    private void Start() {
        EntityStart();
    }

    public void Update() {
        // Without a World reference the object destroys itself, so World must be assigned before
        // its first Update.
        if (World == null) {
            Destroy(gameObject);
            return;
        }

        if (!World.ActiveMode.AllowProcessEntities) {
            return;
        }

        EntityUpdate();
    }

    public void All(System.Action<Transform> func) {
        if (Entity != null) {
            func(Entity.ObjectC);
            func(Entity.ObjectNW);
            func(Entity.ObjectN);
            func(Entity.ObjectNE);
            func(Entity.ObjectW);
            func(Entity.ObjectE);
            func(Entity.ObjectSW);
            func(Entity.ObjectS);
            func(Entity.ObjectSE);
        }
    }

    public bool IsAll(System.Func<Transform, bool> func) {
        // With no Entity, both IsAll and IsAny return false. Each stops at the first transform
        // that decides the result.
        if (Entity == null) {
            return false;
        }

        return func(Entity.ObjectC) &&
               func(Entity.ObjectNW) &&
               func(Entity.ObjectN) &&
               func(Entity.ObjectNE) &&
               func(Entity.ObjectW) &&
               func(Entity.ObjectE) &&
               func(Entity.ObjectSW) &&
               func(Entity.ObjectS) &&
               func(Entity.ObjectSE);
    }

    public bool IsAny(System.Func<Transform, bool> func) {
        if (Entity == null) {
            return false;
        }

        return func(Entity.ObjectC) ||
               func(Entity.ObjectNW) ||
               func(Entity.ObjectN) ||
               func(Entity.ObjectNE) ||
               func(Entity.ObjectW) ||
               func(Entity.ObjectE) ||
               func(Entity.ObjectSW) ||
               func(Entity.ObjectS) ||
               func(Entity.ObjectSE);
    }
}
