/*
 * Drives one player on the raft. It registers the player with GameController and hides players not
 * chosen in the menu. It turns stick input into camera-relative velocity with braking and extra
 * airborne gravity, and kicks nearby rigidbodies on any face button, bumper or trigger. Update
 * reads input and sets the facing, FixedUpdate applies the physics, and raft collisions toggle
 * isAirborne.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	public ParticleSystem kickParticleSys;
	public GameObject drownController;
	
	[Header("The speed of the player")]

	[Range(10,50)]
	public float speed = 10.0f;
	
	[Header("Strength of the additional gravitanional forces.")]	

	[Range(0,15)]
	public float additionalGravity = 7.5f;

	[Header("How strong the opposite force is to brake the player's velocity.")]

	[Range(15,30)]
	public float brakePower = 7.5f;

	public float kickForce = 10000;

	public int playerNumber;
	

	public GameController gameController;

	public bool isAirborne;
	private Vector3 inputDirection;
	private bool triggerHeld;
	private Vector3 kickDirection;
	private string xAxis;
	private string yAxis;
	private Rigidbody rigidBody;
	private Vector3 kickDir;
    private Vector3 oppositeVelocity;
    private Vector3 brakeForce;

	protected void Awake () {
		
		rigidBody = GetComponent<Rigidbody>();
		
		gameController = FindObjectOfType<GameController>();
		// The number is the last character of the GameObject name, so Player 2 gives 2; a name not
		// ending in a digit makes int.Parse throw.
		playerNumber = int.Parse(name.Substring(name.Length - 1));
		if(gameController)
		{
			// Marks this slot alive, since GameController starts every slot as drowned.
			gameController.PlayersDrowned[playerNumber - 1] = false;
			Debug.Log(playerNumber - 1);

		}
		else
		{
			Debug.Log("Couldnt find GameCOntroller GameObject, is there one in the scene???");
		}

		// The drown child is created under this player so its Drown component can read
		// gameController and playerNumber through GetComponentInParent.
		drownController = Instantiate(drownController, transform);
		drownController.transform.parent = gameObject.transform;
		
		kickDirection = Vector3.right;
	}

	protected void Start()
	{
		// A missing key reads as 0, so a player not saved as joined is disabled and counted as
		// drowned, keeping GameController's all-drowned check reachable.
		if(playerNumber == 1 && PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_PLAYER_1_SELECTED) == 0)
		{
			gameObject.SetActive(false);
			gameController.PlayersDrowned[playerNumber - 1] = true;
		}

		else if(playerNumber == 2 && PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_PLAYER_2_SELECTED) == 0)
		{
			gameObject.SetActive(false);
			gameController.PlayersDrowned[playerNumber - 1] = true;
		}

		else if(playerNumber == 3 && PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_PLAYER_3_SELECTED) == 0)
		{
			gameObject.SetActive(false);
			gameController.PlayersDrowned[playerNumber - 1] = true;
		}
		else if(playerNumber == 4 && PlayerPrefs.GetInt(PlayerProgress.PLAYERPREF_PLAYER_4_SELECTED) == 0)
		{
			gameObject.SetActive(false);
			gameController.PlayersDrowned[playerNumber - 1] = true;
		}
		else
		{
			Debug.Log("Player " + playerNumber + " INGAME");
		}

		xAxis = "L_XAxis_" + playerNumber;
		yAxis = "L_YAxis_" + playerNumber;
	}

	// Update is called once per frame
	protected void  Update () {

		
		inputDirection = new Vector3 (Input.GetAxis(xAxis), 0, -Input.GetAxis(yAxis));
		if (inputDirection.magnitude > 0.0f)
		{
			kickDirection = inputDirection.normalized;
			// The facing is taken from the stick relative to the camera and flattened, so the
			// player only turns about the vertical axis.
			kickDirection = Camera.main.transform.TransformDirection(kickDirection);
			kickDirection.y = 0;
			transform.localRotation = Quaternion.LookRotation(kickDirection);
				
		}
		inputDirection.Normalize();

		if (Input.GetButtonDown("A_" + playerNumber) || 
			Input.GetButtonDown("B_" + playerNumber) || 
			Input.GetButtonDown("X_" + playerNumber) || 
			Input.GetButtonDown("Y_" + playerNumber) || 
			Input.GetButtonDown("LB_" + playerNumber) || 
			Input.GetAxis("TriggersL_"+ playerNumber) != 0 && !triggerHeld || 
			Input.GetButtonDown("RB_" + playerNumber) || 
			Input.GetAxis("TriggersR_"+ playerNumber) != 0 && !triggerHeld)
		{
			ForceKick();
		}
		// A trigger kicks once a pull, like the buttons.
		triggerHeld = Input.GetAxis("TriggersL_"+ playerNumber) != 0 || Input.GetAxis("TriggersR_"+ playerNumber) != 0;
	}

	protected void FixedUpdate()
	{
		Vector3 moveDirection = Camera.main.transform.TransformDirection(inputDirection);
		moveDirection.y = 0;
		// Dividing by 3 turns speed 10 into a ground speed of about 3.33 units per second.
		Vector3 targetVelocity = new Vector3(moveDirection.normalized.x * speed /3, 0, moveDirection.normalized.z * speed /3);
		
		// Upward velocity is capped at 0.25, while falling speed is left to physics.
		if (rigidBody.velocity.y > 0.25f)
		{
			rigidBody.velocity = new Vector3(targetVelocity.x,0.25f,targetVelocity.z);
		}
		else
		{
			rigidBody.velocity = new Vector3(targetVelocity.x,rigidBody.velocity.y,targetVelocity.z);
		}
	
        oppositeVelocity = -rigidBody.velocity;
        oppositeVelocity.y = 0;
        // This opposes horizontal velocity: brakePower 7.5 gives 750, and times a 0.02 s fixed
        // step that is 15. At rest the normalized vector is zero, so no brake applies.
        brakeForce = oppositeVelocity.normalized * brakePower * 100;
        rigidBody.AddForce(brakeForce * Time.deltaTime);


		if (isAirborne){
       		// Extra downward pull applies only while off the raft, 75 for the default 7.5.
       		rigidBody.AddForce(new Vector3(0,-(additionalGravity * 10),0));
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Touching any Raft-tagged collider counts as grounded, and leaving one counts as
		// airborne.
		if (other.gameObject.tag == "Raft"){

			isAirborne = false;
		}
	}

	//WHILE PLAYER IS IN AIR
	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.tag == "Raft"){

			isAirborne = true;
		}
	}
	
	void ForceKick()
	{
		if(kickParticleSys != null){
			kickParticleSys.Emit(1);
		}
		
		// Probes a sphere of radius 1 centred one kickDirection ahead of the player.
		Collider[] cols = Physics.OverlapSphere(transform.position + kickDirection, 1f);
		int count = 0;
		if (cols.Length > 0)
		{
			for (int i = 0; i < cols.Length; i++)
			{
				if (cols[i].GetComponent<Rigidbody>())
				{
					// The raft and this player's own collider are skipped.
					if (cols[i].tag != "Raft" && cols[i] != GetComponent<Collider>())
					{
						// Aiming from a point one unit below the player adds an upward lift to
						// every kick.
						kickDir = (cols[i].transform.position - (transform.position - Vector3.up)).normalized;						
						cols[i].GetComponent<Rigidbody>().AddForce(kickDir * kickForce, ForceMode.Impulse);
						count++;
					}
				}
			}
		}
	}

	public void playerFinished()
	{
		Debug.Log("I finished " + this);
	}

	void OnDrawGizmos()
    {

		Gizmos.DrawRay(transform.position, kickDir * 5.0f);

    }
}
