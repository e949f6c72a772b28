/*
 * Swaps the scene-wide fog settings for this script's own values just before its camera renders,
 * then restores the earlier values just after, so only that camera draws with the replacement fog.
 * OnPreRender saves all six RenderSettings fog values into the old fields before overwriting them,
 * and OnPostRender writes those saved values back.
 */
using UnityEngine;

public class RenderFogReplacer : MonoBehaviour {

	// Members
	public bool ReplaceFogEnabled;
	public FogMode ReplaceFogMode = FogMode.Linear;
	public Color ReplaceFogColor = Color.black;
	public float ReplaceFogStartDistance;
	public float ReplaceFogEndDistance;
	public float ReplaceFogDensity = 1.0f;

	private bool oldFogEnabled;
	private FogMode oldFogMode = FogMode.Linear;
	private Color oldFogColor = Color.black;
	private float oldFogStartDistance;
	private float oldFogEndDistance;
	private float oldFogDensity = 1.0f;

	// Methods
	void OnPreRender ()
	{
		// The values must be saved before the overwrite below. Otherwise OnPostRender would
		// restore this script's own values instead of the scene's.
		oldFogEnabled = RenderSettings.fog;
		oldFogMode = RenderSettings.fogMode;
		oldFogColor = RenderSettings.fogColor;
		oldFogStartDistance = RenderSettings.fogStartDistance;
		oldFogEndDistance = RenderSettings.fogEndDistance;
		oldFogDensity = RenderSettings.fogDensity;

		RenderSettings.fog = ReplaceFogEnabled;
		RenderSettings.fogMode = ReplaceFogMode;
		RenderSettings.fogColor = ReplaceFogColor;
		RenderSettings.fogStartDistance = ReplaceFogStartDistance;
		RenderSettings.fogEndDistance = ReplaceFogEndDistance;
		RenderSettings.fogDensity = ReplaceFogDensity;
	}

	void OnPostRender ()
	{
		RenderSettings.fog = oldFogEnabled;
		RenderSettings.fogMode = oldFogMode;
		RenderSettings.fogColor = oldFogColor;
		RenderSettings.fogStartDistance = oldFogStartDistance;
		RenderSettings.fogEndDistance = oldFogEndDistance;
		RenderSettings.fogDensity = oldFogDensity;
	}
}
