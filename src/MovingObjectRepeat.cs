/*
 * Scrolls its object along direction and wraps it back to the right whenever it drifts
 * outOfScreenOffset units left of where it started, giving a repeating strip. The same world box
 * as in MovingObject removes it.
 */
using UnityEngine;

public class MovingObjectRepeat : MonoBehaviour {

    public Vector3 direction;
    public float speed;
    public float outOfScreenOffset = 22.25f;

    private Vector3 originalPos;


	// Use this for initialization
	void Start ()
	{
		 originalPos = transform.position;
	}
	
	protected void Update() {

        direction.Normalize();
        transform.position += direction * Time.deltaTime * speed;
		if(transform.position.x < originalPos.x - outOfScreenOffset)
		{
			// With a start x of 0 and an offset of 22.25, passing x -22.25 jumps it to x 22.25.
			transform.position = originalPos + Vector3.right * outOfScreenOffset;
		}

        //Check if out of view
        if (transform.position.z > 50 || transform.position.x < -50 || transform.position.y < -50 || 
            transform.position.x > 1000 || transform.position.z < -1000) {

            RemoveObject();
        }
    }

    protected void RemoveObject() {
        Debug.Log("Remove Object " + ToString() );
        if (gameObject)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(this);
        }

    }
}
