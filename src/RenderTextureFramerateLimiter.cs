/*
 * Enables the attached camera only on frames when more than 1/FrameRate seconds of fixed time have
 * passed since it was last enabled.
 */
using UnityEngine;

public class RenderTextureFramerateLimiter : MonoBehaviour {

	// Members
	public float FrameRate;

	private float lastTime;
	
	// Methods
	void Start ()
	{
		lastTime = 0.0f;
	}

	void Update ()
	{
		float thisTime = Time.fixedTime;
		float deltaTime = thisTime - lastTime;
		if (deltaTime > 1.0f / FrameRate) {
			GetComponent<Camera> ().enabled = true;

			lastTime = thisTime;

		} else {
			GetComponent<Camera> ().enabled = false;
		}
	}
}
