/*
 * Cannon that captures the player marble entering its trigger. It freezes and tilts the marble and
 * enables the TrajectoryPredictor3D on marblePlaceholder. While the marble is captured, pressing
 * Launch frees it, sets its velocity along the cannon's up direction at the predictor's speed and
 * plays the fire clip. The trajectory is hidden when the marble touches something after the fire
 * delay. Because shownInstructions is static, the help image appears for four seconds only the
 * first time any cannon captures the player.
 */
using UnityEngine;
using Save;

public class CannonTrigger : MonoBehaviour {
	public GameObject marblePlaceholder;

	public AudioClip cannonFire;

	public Texture mouseClick;

	private GameObject player;
	private bool playerCaptured;
	private bool fired = false;
	private float fireStarting;
	private TrajectoryPredictor3D tp;
	private static bool shownInstructions = false;
	private CollidingDetector collidingDetector;
	private MarbleMuseSave marbleMuseSave;
	private float showHelpTime;
	
	private void Start() {
		marbleMuseSave = MarbleMuseSave.Instance;
		player = GameObject.Find ("Player");
		collidingDetector = player.GetComponent<CollidingDetector>();
		tp = marblePlaceholder.GetComponent<TrajectoryPredictor3D>();
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.gameObject == player) {
			playerCaptured = true;
			player.transform.eulerAngles = Vector3.left * 90f;
			player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			tp.enabled = true;
			if (!shownInstructions) {
				shownInstructions = true;
				showHelpTime = Time.time;
			}
		}
	}
	
	private void Update() {
		if (playerCaptured) {
			tp.gravity = Physics.gravity;
			// Every captured frame, the predictor gets the physics gravity with y negated.
			tp.gravity.y *= -1f;
			if (Input.GetButtonDown ("Launch")) {
				player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				player.GetComponent<Rigidbody>().velocity = transform.up.normalized * tp.velocity;
				tp.enabled = false;
				playerCaptured = false;
				fired = true;
				// The delay is one second multiplied by the time scale, so at scale 1 the
				// trajectory stays for at least one second after firing.
				fireStarting = Time.time + 1f * Time.timeScale;
				AudioSource.PlayClipAtPoint(cannonFire, transform.position, marbleMuseSave.effectsVolume);
			}
		}
		// Contacts that exist before the delay ends do not hide the trajectory; the first check
		// after it does.
		if (fired && Time.time >= fireStarting && collidingDetector.IsColliding()) {
			tp.Hide();
			fired = false;
		}
	}

	private void OnGUI(){
		// Display instructions the first time player gets in cannon
		if(player.GetComponent<PlayerController>().gameState == "playing" && shownInstructions && showHelpTime + 4f > Time.time) {
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 100, 200, 200), mouseClick);
		}
	}
	
	private void OnTriggerExit(Collider other) {
	}
}
