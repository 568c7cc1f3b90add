/*
 * Catches the marble when it enters this trigger and holds it frozen at the launcher with the
 * trajectory preview on. On a left click during play, it releases the marble with an explosion
 * force, and the plunger shoots forward and springs back shortly after. The first capture in a run
 * also shows a click hint for four seconds.
 */
using UnityEngine;
 
public class LaunchController : MonoBehaviour {
 	public AudioClip launchSound;
	public AudioClip launchReturnSound;
	public GameObject plunger;
	public Texture mouseClick;
	
	private GameObject player;
	private float plungerReturn;
	private Save.MarbleMuseSave marbleMuseSave;
	private Vector3 plungerStart;
	private Vector3 plungerEnd;
	private bool playerCaptured = false;
	/// <summary>
	/// This is static, so the hint appears once per run rather than once per launcher.
	/// </summary>
	private static bool shownInstructions = false;
	private float showHelpTime;
	
	private TrajectoryPredictor3D tp;

	void Start () {
		marbleMuseSave = Save.MarbleMuseSave.Instance;
		plungerStart = plunger.transform.position;
		plungerEnd = plunger.transform.position;
		// The plunger's extended position is 0.8 units along z from its start, and the launch
		// force is applied from that point.
		plungerEnd.z = plungerEnd.z + 0.8f;
		tp = this.GetComponent<TrajectoryPredictor3D>();
	}
	
	void Update () {
		if(playerCaptured && player.GetComponent<PlayerController>().gameState == "playing" && (Input.GetMouseButtonDown(0))) {
				player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				player.GetComponent<Rigidbody>().AddExplosionForce(1500f, plungerEnd, 400f);
				AudioSource.PlayClipAtPoint(launchSound, transform.position, marbleMuseSave.effectsVolume);
				plunger.transform.position = plungerEnd;
				plungerReturn = Time.time + 0.2f * Time.timeScale;
				playerCaptured = false;
				tp.enabled = false;
				tp.Hide();
				
		}
		// The inequality makes the reset and its sound happen once per launch. At start
		// plungerReturn is zero but the plunger is already at its start, so nothing plays.
		if(Time.time > plungerReturn && plunger.transform.position != plungerStart) {
			plunger.transform.position = plungerStart;
			AudioSource.PlayClipAtPoint(launchReturnSound, transform.position, marbleMuseSave.effectsVolume);
		}
	}
	
	void OnGUI () {
		if (player != null && player.GetComponent<PlayerController>().gameState == "playing" && shownInstructions && (showHelpTime + 4 > Time.time)) {
			GUI.DrawTexture(new Rect(Screen.width / 2 - 100, 100, 200, 200), mouseClick);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.name == "Player") {
			player = other.gameObject;
			playerCaptured = true;
			tp.enabled = true;
			player.transform.position = this.transform.position;
			player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
			if(!shownInstructions) {
				shownInstructions = true;
				showHelpTime = Time.time;
			}
		}
	}
}
