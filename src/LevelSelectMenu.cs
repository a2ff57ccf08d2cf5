/*
 * Level picker where up input cycles the selection 1, 2, 3, 1, stores it under the currentLevel
 * PlayerPrefs key and moves a marker onto that level's object. Once something is selected, confirm
 * input starts a three-second transition that pans the camera left for its last two seconds and
 * then loads PlayerSelectMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSelectMenu : MonoBehaviour {

	bool Level1 = false;
	bool Level2 = false;
	bool Level3 = false;
	private bool bSelectedALevel = false;

	public GameObject playerObject;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;

	public TextMesh textLevel1Name;
	public TextMesh textLevel2Name;
	public TextMesh textLevel3Name;

	private bool transit;
	float transitionTimer = 3.0f;
	public float camSpeed = 15;

	void Update () 
	{
		// Input is still read during the transition, so the level stored last before the load is
		// the one used.
		HandleInput();
		if(transit)
		{
			transitionTimer -= Time.deltaTime;

			if (transitionTimer < 2)
			{
				MoveCamera();
			}

			if (transitionTimer < 0)
			{
				SceneManager.LoadScene("PlayerSelectMenu");
			}
		}
	}

	void HandleInput()
	{

		if (Input.GetButtonDown("B_1") || Input.GetButtonDown("A_2") || Input.GetKeyDown(KeyCode.DownArrow))
		{
			// Confirming does nothing until the first up press has picked a level.
			if(bSelectedALevel == true)
			{
				print("Starting Game");
				transit = true;
			}
		}

		if (Input.GetButtonDown("A_1") || Input.GetKeyDown(KeyCode.UpArrow))
		{
			if(Level1 == true)
			{
				Level1 = Level2 = Level3 = false;
				Level2 = true;
				bSelectedALevel = true;
				// The marker jumps straight to the level object rather than moving over time.
				playerObject.transform.position = player2.transform.position;
				print("Level 2 Selected");
				PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL,2);
			}
			else if(Level2 == true)
			{
				Level1 = Level2 = Level3 = false;
				Level3 = true;
				bSelectedALevel = true;
				playerObject.transform.position = player3.transform.position;
				print("Level 3 Selected");
				PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL,3);
			}
			else if(Level3 == true)
			{
				Level1 = Level2 = Level3 = false;
				Level1 = true;
				bSelectedALevel = true;
				playerObject.transform.position = player1.transform.position;
				print("Level 1 Selected");
				PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL,1);

			}
			else
			{
				// With nothing selected yet, the first press picks level 1.
				Level1 = Level2 = Level3 = false;
				Level1 = true;
				bSelectedALevel = true;
				playerObject.transform.position = player1.transform.position;
				print("Level 1 Selected");
				PlayerPrefs.SetInt(PlayerProgress.PLAYERPREF_CURRENT_LEVEL,1);
			}
		}
	}

	void MoveCamera()
	{
		Camera.main.transform.position += Vector3.left * Time.deltaTime * camSpeed;
	}

	void OnGUI()
	{
		if(textLevel1Name)
		{
			// Names are read from indices 1 to 3, matching the stored level numbers.
			textLevel1Name.text = " " + PlayerProgress.PLAYERPREF_LEVELNAMES[1];
		}

		if(textLevel2Name)
		{
			textLevel2Name.text = string.Empty + PlayerProgress.PLAYERPREF_LEVELNAMES[2];
		}

		if(textLevel3Name)
		{
			textLevel3Name.text = string.Empty + PlayerProgress.PLAYERPREF_LEVELNAMES[3];
		}
	}
}
