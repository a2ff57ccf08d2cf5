using UnityEngine;


public class TriggerStartObject : MonoBehaviour {

	public GameObject parentToAttachTo;
	public GameObject obstacleToAdd;
	public GameObject triggerByObject;
	public Vector3 startPositionOffset = new Vector3(0, 0, 0);
	public Vector3 objectsDirection = new Vector3(0 , 0 , 0);
	public float objectsSpeed = 5.0f;
	public float spawnDelay  = 0.2f;
	public int spawnCount = 1;

	/// <summary>
	/// Stays false until the first Spawn; after that it blocks further trigger entries and lets
	/// Update run the timed spawns.
	/// </summary>
	protected bool bTriggerd;
	private float currentDelay;


	void Awake()
	{	
		bTriggerd = false;
		if(triggerByObject == null)
		{
			triggerByObject = GameObject.FindGameObjectWithTag("Raft");
		}

	}
	// Use this for initialization
	void Start () {

		if(triggerByObject == null)
		{
			triggerByObject = GameObject.FindGameObjectWithTag("Raft");
		}
		if (parentToAttachTo == null)
		{
			parentToAttachTo = GameObject.Find("SpawnedObjects");
		}

		if (triggerByObject == null)
		{
			Debug.Log("Add a Raft Object and set tag 'tag=raft' to the scene so it can trigger obstacles");
		}
		if (parentToAttachTo == null)
		{
			Debug.Log("Add a gameObject 'SpawnedObjects' to the scene so obstacles can be attached");
		}

	}

	// Update is called once per frame
	void Update () {

		// spawnCount includes the spawn made on trigger entry, so a value of 1 yields only that
		// single spawn.
		if ((bTriggerd) && (spawnCount > 0))
		{
			currentDelay -= Time.deltaTime;
			if(currentDelay <= 0)
			{
				Spawn();
			}

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if ( bTriggerd ) {
			return;
		}


		// normal spawning
		if (triggerByObject.GetComponent<Collider>() == other)
		{
			Spawn();
		}


	}

	private void Spawn()
	{
		GameObject newObject = Instantiate<GameObject>(obstacleToAdd, new Vector3(0, 0, 0), transform.rotation);
		newObject.transform.parent = parentToAttachTo.transform;
		MovingObject movingObject = newObject.GetComponent<MovingObject>();
		// The prefab is expected to carry a MovingObject, since its position, direction and speed
		// are set through it.
		movingObject.transform.position = transform.position + startPositionOffset;
		movingObject.direction = objectsDirection;
		movingObject.speed = this.objectsSpeed;
		bTriggerd = true;
		// Adding rather than assigning carries the frame overshoot forward: with a spawnDelay of
		// 0.2 and currentDelay at -0.05, the next wait is 0.15. The first spawn starts from 0,
		// giving 0.2.
		currentDelay = spawnDelay + currentDelay;
		spawnCount--;

	}

	void OnDrawGizmos()
	{

		Gizmos.DrawCube(transform.position, new Vector3(1f, 5f, 18f));
		// The sphere marks the spawn point and the ray shows the movement direction scaled by 3.
		Gizmos.DrawSphere(transform.position + startPositionOffset, 1f);
		Gizmos.DrawRay(transform.position + startPositionOffset, objectsDirection * 3);
	}
}
