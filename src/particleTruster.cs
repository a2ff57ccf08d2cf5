/*
 * Starts the particle system when its object dips below y -0.5 and stops it above 0.5; between
 * those heights the current state holds.
 */
using UnityEngine;

public class particleTruster : MonoBehaviour {

    private ParticleSystem partEmitter;

    void Start () {
        partEmitter = GetComponent<ParticleSystem>();
    }
	
	void Update() {
        if (this.transform.position.y < -0.5) {
            partEmitter.Play();
        }
        else if (this.transform.position.y > 0.5) {
            partEmitter.Stop();
        }
    }
}
