/*
 * Decides when a round is lost. Every frame it counts drowned slots, and once all slots are
 * drowned or the raft has sunk it switches to the losing track. After gameOverRealizeTimer seconds
 * it reloads this level or loads GameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {

	[Header("Please leave amount on 4.")]
	public bool[] playersDrowned = {true, true, true, true};
	public bool raftSinks;
	public bool gameOver = false;
	public float gameOverRealizeTimer = 3f;
	public bool restartSameLevel;
    public AudioClip musicLose;
    AudioManager audioManager;

	public bool[] PlayersDrowned 
	{
		get{return playersDrowned;}
		set{playersDrowned = value;}
	}
	
	int deathCount;
	void Start ()
	{
		audioManager = FindObjectOfType<AudioManager>();
	}
	
	// Update is called once per frame
	void Update () {
		deathCount = 0;
		foreach (var d in PlayersDrowned)
		{
			if(d == true)
			{
				deathCount += 1;
			}
		}

		// Checked once, after every entry has been counted, so the timer runs once a frame.
		if(deathCount == PlayersDrowned.Length || raftSinks == true)
		{
			GameOver();
		}
	}

    protected void GameOver()
    {
        {
            gameOver = true;
            if(musicLose != null)
            {
                // This is called every frame after the loss, but AudioManager skips a clip whose
                // name is already playing.
                audioManager.ChangeBackgroundMusic(musicLose,0.75f);
            }
            gameOverRealizeTimer -= Time.deltaTime;
            if (gameOverRealizeTimer < 0)
            {
                if (restartSameLevel == true)
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //reload level.
                }
                else
                {
                    SceneManager.LoadScene("GameOver");
                }

                }
        }
    }
}
