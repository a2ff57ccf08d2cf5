/*
 * Trigger on a player's drown child. On touching a Water-tagged collider it marks that player's
 * GameController slot as drowned and plays its sound.
 */
using UnityEngine;

public class Drown : MonoBehaviour {
	public bool isDrowned = false;
	
	public GameController gameController;
	private int playerNumber;
	AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
		// Both values come from the parent PlayerMovement, whose Awake has already run and parsed
		// playerNumber.
		gameController = GetComponentInParent<PlayerMovement>().gameController;
		playerNumber = GetComponentInParent<PlayerMovement>().playerNumber;
		audioSource = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {

	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Water"	   )
		{
			isDrowned = true;
			if(gameController)
			{
				gameController.PlayersDrowned[playerNumber - 1] = isDrowned;
			}
			else
			{
				Debug.Log("Add game controller to player down");
			}
			audioSource.Play();
		}
	}

}
