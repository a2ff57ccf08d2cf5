/*
 * A MovingObject that applies one force toward the world origin on Start, with optional random
 * spread. Its own Update only checks a smaller out-of-view box and does not move along direction
 * each frame.
 */
using UnityEngine;


public class ThrowingObject : MovingObject {

    protected Rigidbody rigidBody;

    public bool bEnableRandomness = true;
	// Use this for initialization
	void Start () {
 
		rigidBody = GetComponent<Rigidbody>();
        Throw();
	}
    new void Update() {
 
        //Check if out of view
        if (this.transform.position.z > 50 || this.transform.position.x < -50 || this.transform.position.y < -50) {
            RemoveObject();
        }
    }


  protected void Throw()
  {

    int randomSpeed = 0;
    Vector3 randomOffset = new Vector3(0, 0, 0);

    if (bEnableRandomness)
    {
      // Speed changes by -3, -2 or -1, and each offset component is 0 to 3.
      randomSpeed = Random.Range(0, 3) - 3;
      randomOffset = new Vector3(Random.Range(0, 4), Random.Range(0, 4), Random.Range(0, 4));
    }

    Vector3 target = new Vector3(0, 0, 0) - this.transform.position;

    rigidBody.AddForce(((target + direction + randomOffset) * (speed + randomSpeed)));


    Debug.Log("Throw " + (target)+ " " + (speed + randomSpeed));
  }

}
