using UnityEngine;

public class BillboardScript : MonoBehaviour
{
    public Camera Camera;

    // Update is called once per frame
    void Update()
    {
        // Copies the camera's rotation instead of aiming at it, so sprites stay screen-parallel.
        transform.LookAt(transform.position + Camera.transform.rotation * Vector3.forward,
         Camera.transform.rotation * Vector3.up);
    }
}
