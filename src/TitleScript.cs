/*
 * Title-screen handler whose PlayClick loads the scene named Fractalus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScript : MonoBehaviour {

	// Methods
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	public void PlayClick()
	{
		SceneManager.LoadScene ("Fractalus");
	}
}
