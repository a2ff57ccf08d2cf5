/*
 * End-of-level trigger that waits until both Player 1 and Player 2 have entered it, then runs a
 * three-second transition in which the camera pans for the final two seconds before the
 * LevelSelectMenu scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Finish : MonoBehaviour {

	private bool transit;
	float transitionTimer = 3.0f;
	private bool player1Finished = false;
	private bool player2Finished = false;
	public float camSpeed = 10;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update () {
		if(transit)
		{
			transitionTimer -= Time.deltaTime;

			if (transitionTimer < 2)
			{
				MoveCamera();
			}

			if (transitionTimer < 0)
			{
				SceneManager.LoadScene("LevelSelectMenu");
			}
		}
	}

	void MoveCamera()
	{
		Camera.main.transform.position += Vector3.left * Time.deltaTime * camSpeed;
		// The vertical pan runs at a fifth of the horizontal speed, so camSpeed 10 gives 10 units
		// left and 2 up per second.
		Camera.main.transform.position += Vector3.up * Time.deltaTime * (camSpeed / 5);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player 1")
		{
			player1Finished = true;
			other.gameObject.GetComponent<PlayerMovement>().playerFinished();
		}
		else if(other.name == "Player 2")
		{
			player2Finished = true;
			other.gameObject.GetComponent<PlayerMovement>().playerFinished();
		}

        if (player1Finished && player2Finished) {
			print("Ending Game");
			transit = true;
		}	
	}
}
