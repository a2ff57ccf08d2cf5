using UnityEngine;

public class AudioManagerCheck : MonoBehaviour {
	public GameObject audioManager;

	// Use this for initialization
	void Start () {
		// Only spawns a manager if none exists yet, so the persistent one from an earlier scene is
		// reused instead of duplicated.
		if(FindObjectOfType<AudioManager>())
		{
			return;
		}
		else
		{
			Instantiate(audioManager, transform.position, transform.rotation);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
