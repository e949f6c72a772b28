using UnityEngine;

/// <summary>
/// One thing in the level, held as nine objects: ObjectC where it is and eight copies 200 units
/// off on x and z, so the wrapped world shows it across each edge. Only ObjectC's behaviour runs.
/// </summary>
public class WorldEntity
{
    public WorldScript World { get; private set; }

    public Transform ObjectC;
    public Transform ObjectNW;
    public Transform ObjectN;
    public Transform ObjectNE;
    public Transform ObjectW;
    public Transform ObjectE;
    public Transform ObjectSW;
    public Transform ObjectS;
    public Transform ObjectSE;

    private bool destroyed;

    public WorldEntity(WorldScript world, Transform prefab)
    {
        World = world;
        ObjectC = Object.Instantiate(prefab, world.WorldEntityGroup);
        ObjectNW = CreateCopy(prefab);
        ObjectN = CreateCopy(prefab);
        ObjectNE = CreateCopy(prefab);
        ObjectW = CreateCopy(prefab);
        ObjectE = CreateCopy(prefab);
        ObjectSW = CreateCopy(prefab);
        ObjectS = CreateCopy(prefab);
        ObjectSE = CreateCopy(prefab);

        WorldEntityBehaviour behaviour = ObjectC.GetComponent<WorldEntityBehaviour>();
        behaviour.World = world;
        behaviour.Entity = this;
    }

    private Transform CreateCopy(Transform prefab)
    {
        Transform copy = Object.Instantiate(prefab, World.WorldEntityGroup);
        copy.GetComponent<WorldEntityBehaviour>().enabled = false;
        return copy;
    }

    private Transform[] Objects => new[] { ObjectC, ObjectNW, ObjectN, ObjectNE, ObjectW, ObjectE, ObjectSW, ObjectS, ObjectSE };

    public Vector3 Position
    {
        get { return ObjectC.position; }
        set { ObjectC.position = value; }
    }

    /// <summary>
    /// Wraps ObjectC into the square from -100 to 100 on x and z and puts the copies at their
    /// offsets, turned as ObjectC is.
    /// </summary>
    public void UpdatePositions()
    {
        Vector3 p = ObjectC.position;
        p.x = p.x > 100 ? p.x - 200 : p.x < -100 ? p.x + 200 : p.x;
        p.z = p.z > 100 ? p.z - 200 : p.z < -100 ? p.z + 200 : p.z;
        ObjectC.position = p;

        SetCopy(ObjectNW, -200, 200);
        SetCopy(ObjectN, 0, 200);
        SetCopy(ObjectNE, 200, 200);
        SetCopy(ObjectW, -200, 0);
        SetCopy(ObjectE, 200, 0);
        SetCopy(ObjectSW, -200, -200);
        SetCopy(ObjectS, 0, -200);
        SetCopy(ObjectSE, 200, -200);
    }

    private void SetCopy(Transform copy, float x, float z)
    {
        copy.position = ObjectC.position + new Vector3(x, 0, z);
        copy.rotation = ObjectC.rotation;
        copy.localScale = ObjectC.localScale;
    }

    /// <summary>
    /// The distance from the player to the nearest of the nine objects.
    /// </summary>
    public float DistanceToPlayer()
    {
        float nearest = float.MaxValue;
        foreach (Transform t in Objects)
            nearest = Mathf.Min(nearest, Vector3.Distance(t.position, World.PlayerPosition));
        return nearest;
    }

    public void Destroy()
    {
        destroyed = true;
        foreach (Transform t in Objects)
            Object.Destroy(t.gameObject);
    }

    /// <summary>
    /// True once Destroy was called, or once ObjectC's behaviour destroyed its own object.
    /// </summary>
    public bool IsDestroyed()
    {
        return destroyed || ObjectC == null;
    }
}
