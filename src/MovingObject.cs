/*
 * Moves its object along direction at speed units per second and destroys it once it leaves a
 * fixed box in world space.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour {

    public Vector3 direction;
    public float speed;

    protected void Update() {

        // Normalizing first makes speed alone set the rate, whatever direction's magnitude.
        direction.Normalize();
        this.transform.position += direction * Time.deltaTime * speed;

        //Check if out of view
        if (this.transform.position.z > 50 || this.transform.position.x < -50 || this.transform.position.y < -50 || 
            this.transform.position.x > 1000 || this.transform.position.z < -1000) {
            RemoveObject();
        }
    }

    protected void RemoveObject() {
        Debug.Log("Remove Object " + ToString() );
        if (this.gameObject)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Destroy(this);
        }

    }
}
