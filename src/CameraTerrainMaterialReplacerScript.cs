/*
 * Swaps each target Terrain's material template to ReplaceMaterial just before this camera renders
 * and restores the saved ones just after, so only this camera draws with the replacement.
 * OnPreRender must run first because OnPostRender restores from the array it fills.
 */
using UnityEngine;

public class CameraTerrainMaterialReplacerScript : MonoBehaviour
{
    public Material ReplaceMaterial;
    public GameObject[] Targets;

    Material[] previousMaterials;

    void OnPreRender()
    {
        // Reallocates only when the target count changes, such as from 3 to 4.
        if (previousMaterials == null || previousMaterials.Length != Targets.Length)
        {
            previousMaterials = new Material[Targets.Length];
        }
        for (int i = 0; i < Targets.Length; i++)
        {
            GameObject o = Targets[i];
            previousMaterials[i] = o.GetComponent<Terrain>().materialTemplate;
            o.GetComponent<Terrain>().materialTemplate = ReplaceMaterial;
        }
    }

    void OnPostRender()
    {
        for (int i = 0; i < Targets.Length; i++)
        {
            GameObject o = Targets[i];
            // Restores by index, so Targets must stay the same between the two callbacks.
            o.GetComponent<Terrain>().materialTemplate = previousMaterials[i];
        }
    }
}
