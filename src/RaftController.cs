/*
 * Watches the raft's tilt each frame. Past deathAngleMin degrees it freezes horizontal motion and
 * tells GameController the raft sinks, and it tints an alarm model redder as the tilt grows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RaftController : MonoBehaviour
{
  public float angle;
  public int deathAngleMin = 30;
  public int deathAngleMax = 330;
  public GameObject alarmModel;
  private Color color;
  private Rigidbody rigidBody;

	private GameController gameController;

  // Use this for initialization
  void Start()
  {
    rigidBody = GetComponent<Rigidbody>();
    gameController = FindObjectOfType<GameController>();
  }

  void Update()
  {
    // Tilt is measured from localRotation, so it is relative to any parent.
    angle = UnityEngine.Vector3.Angle(transform.localRotation * UnityEngine.Vector3.up, UnityEngine.Vector3.up);

    if (angle > deathAngleMin)
    {
      rigidBody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			gameController.raftSinks = true;
    }
    AnimateMaterial();
  }
  void AnimateMaterial()
  {
      float progress = angle / deathAngleMin;
      // Alpha is 0.7 of the tilt fraction, so 15 degrees of 30 gives 0.35.
      color = new Color(1f, 0f, 0f, progress*0.7f);
      alarmModel.transform.GetComponent<Renderer>().material.color = color;
  }

}
