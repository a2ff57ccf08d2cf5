/*
 * Loads the AudioTest scene on any frame in which any key is held.
 */
using UnityEngine;

public class AudioMenuTest : MonoBehaviour {
	void Update () {
		if(Input.anyKey == true)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("AudioTest");
		}
	}
}
