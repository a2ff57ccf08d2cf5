/*
 * Keeps one background-music source alive across scene loads and swaps its clip on request.
 * Playback restarts only when the requested clip's name differs from the current one.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioSource backgroundMusic;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
	public void ChangeBackgroundMusic(AudioClip music, float volume)
	{
		if(backgroundMusic == null || (backgroundMusic.clip != null && backgroundMusic.clip.name == music.name))
		{
			return;
		}
		else
		{
			backgroundMusic.volume = volume;

			backgroundMusic.Stop();
			backgroundMusic.clip = music;
			backgroundMusic.Play();
		}
	}
}
