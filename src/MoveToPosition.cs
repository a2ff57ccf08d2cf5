/*
 * Slides an object from its start position to targetObject's position once Move is called, or on
 * Start when moveOnStart is set.
 */
using UnityEngine;

public class MoveToPosition : MonoBehaviour
{
	public float moveTime = 5.0f;
	public GameObject targetObject;
	public bool moveOnStart = false;

	private Vector3 origin;
	private bool doMove;
	private float interpolate;
	// Use this for initialization
	void Start ()
	{
	    origin = transform.position;
		if(moveOnStart == true)
		{
			Move();
		}
	}

	public void Move()
	{
		doMove = true;
		interpolate = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(interpolate < 1)
		interpolate += Time.deltaTime;

		if(doMove == true)
		{
			// Lerp clamps s at 1, so arrival takes 1/moveTime seconds, which is 0.2 s for the
			// default of 5.
			float s = interpolate * moveTime;

			transform.position = Vector3.Lerp(origin, targetObject.transform.position, s);
		}
	}
}
