/*
 * On scene start, asks the persistent AudioManager to play newTrack at volume 0.3 if a track is
 * set.
 */
using UnityEngine;

public class SwitchOnLoad : MonoBehaviour {
	public AudioClip newTrack;
    private AudioManager audioManager;

    void Start () {
		audioManager = FindObjectOfType<AudioManager>();
		if(newTrack != null)
        {
		    audioManager.ChangeBackgroundMusic(newTrack, 0.3f);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
