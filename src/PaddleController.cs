/*
 * Swings a hinged paddle up when the object named Player enters the trigger, then drops it back,
 * playing a sound for each. OnTriggerEnter drives the hinge motor upward and sets a return time.
 * Once that time passes, Update switches the motor down if it still targets the up velocity. The
 * right flag mirrors both velocities' signs.
 */
using UnityEngine;

using Save;

public class PaddleController : MonoBehaviour {

	public GameObject paddle;
	public bool right;
	public AudioClip paddleHitSound;
	public AudioClip paddleReturnSound;

	private MarbleMuseSave marbleMuseSave;
	private float returnPaddle;

	void Start () {
		marbleMuseSave = MarbleMuseSave.Instance;
	}

	void Update () {
		if (Time.time > returnPaddle) {
			if (Mathf.Approximately(paddle.GetComponent<HingeJoint>().motor.targetVelocity, UpTargetVelocity())) {
				AudioSource.PlayClipAtPoint(paddleReturnSound, transform.position, marbleMuseSave.effectsVolume);
				JointMotor motor = new JointMotor();
				motor.targetVelocity = DownTargetVelocity();
				motor.force = 1000;
				paddle.GetComponent<HingeJoint>().motor = motor;
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.name == "Player") {
			AudioSource.PlayClipAtPoint(paddleHitSound, transform.position, marbleMuseSave.effectsVolume);
			JointMotor motor = new JointMotor();
			motor.targetVelocity = UpTargetVelocity();
			motor.force = 1000;
			paddle.GetComponent<HingeJoint>().motor = motor;
			// At time scale 1 the paddle starts back 0.5 seconds after the hit.
			returnPaddle = Time.time + 0.5f * Time.timeScale;
		}
	}

	float UpTargetVelocity() {
		return right ? -3000 : 3000;
	}

	float DownTargetVelocity() {
		return right ? 3000 : -3000;
	}
}
