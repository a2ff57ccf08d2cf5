/*
 * Player-join screen where each of four players joins by number key or their A button, which
 * animates their marker. Any A button, Up or W then starts a three-second transition. After it,
 * the join flags are saved to PlayerPrefs and the scene for the stored level number loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public bool playerAJoined = false;
	public bool playerBJoined = false;
	public bool playerCJoined = false;
	public bool playerDJoined = false;

	public MoveToPosition playerA;
	public MoveToPosition playerB;
	public MoveToPosition playerC;
	public MoveToPosition playerD;

	public TextMesh textLevelName;

	private bool transit;
	float transitionTimer = 3.0f;
	public float camSpeed = 15;

	void Update ()
	{
		HandleInput();

		if(transit == true)
		{
			transitionTimer -= Time.deltaTime;

			if (transitionTimer < 2)
			{
				MoveCamera();
			}

			if (transitionTimer < 0)
			{
                StartLevel();
			}
		}
        
	}

    protected void StartLevel()
    {
        // Flags are saved as 1 or 0 and read back by PlayerMovement.Start, which disables each
        // player stored as 0.
        PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_PLAYER_1_SELECTED,playerAJoined == false ? 0 : 1);
        PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_PLAYER_2_SELECTED,playerBJoined == false ? 0 : 1);
        PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_PLAYER_3_SELECTED,playerCJoined == false ? 0 : 1);
        PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_PLAYER_4_SELECTED,playerDJoined == false ? 0 : 1);

        // Level numbers come from LevelSelectMenu; a missing key reads as 0 and falls to the
        // default branch, loading nothing.
        switch (PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL))
        {
            case 1:
        			SceneManager.LoadScene("LevelRiver");
                break;
            case 2:
        			SceneManager.LoadScene("LevelRapids");
                break;
			case 3:
        			SceneManager.LoadScene("Level_Falls");
                break;
             default:
                Debug.Log("BARFF cannot select level");
                break;

        }

        
    }

	void HandleInput()
	{

		// This start check runs before the join checks, so a lone first A press only joins that
		// player and a second press is needed to start.
		if (Input.GetButtonDown("A_1") ||  Input.GetButtonDown("A_2") || Input.GetButtonDown("A_3") || Input.GetButtonDown("A_4") || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
		{
			if(playerAJoined == true || playerBJoined == true || playerCJoined == true || playerDJoined == true)
			{
				print("Starting Game");
				transit = true;
			}
		}

		if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetButtonDown("A_1"))
		{
			// Repeated presses are ignored, so Move is not restarted.
			if(playerAJoined == false)
			{
				playerAJoined = true;
				playerA.Move();
				print("player A joined");
			}
		}
		if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetButtonDown("A_2"))
		{
			if(playerBJoined == false)
			{
				playerBJoined = true;
				playerB.Move();
				print("player B joined");
			}
		}
		if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetButtonDown("A_3"))
		{
			if(playerCJoined == false)
			{
				playerCJoined = true;
				playerC.Move();
				print("player C joined");
			}
		}
		if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetButtonDown("A_4"))
		{
			if(playerDJoined == false)
			{
				playerDJoined = true;
				playerD.Move();
				print("player D joined");
			}
		}

	}

	void MoveCamera()
	{
		Camera.main.transform.position += Vector3.left * Time.deltaTime * camSpeed;
	}

	void OnGUI()
	{
		if(textLevelName)
		{
			// With no level stored yet, index 0 shows the placeholder name.
			string text = PlayerProgress.PLAYERPREF_LEVELNAMES[PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL)];
			textLevelName.text = "Level " + text;
		}
	}
}
