/*
 * Bumper that kicks the player away on contact. OnCollisionEnter reacts only to an object named
 * "Player": it moves the launcher forward half a unit, applies an explosion force from the
 * bumper's centre, plays a pop and lights the housing's emission. Once more than 0.2 seconds have
 * passed, Update moves the launcher back, plays the return clip and turns the emission black. The
 * launching flag blocks new kicks during that window, so each forward move is paired with exactly
 * one move back.
 */
using UnityEngine;
using Save;

public class BumperController : MonoBehaviour {
	
	public GameObject bumperLauncher;
	public GameObject bumperHousing;
	
	public AudioClip bumperPop;
	public AudioClip bumperPopReturn;
	
	private bool launching;
	private float launchTime;
	private MarbleMuseSave marbleMuseSave;
	
	private void Start() {
		marbleMuseSave = MarbleMuseSave.Instance;
		// Enabling the emission keyword lets the later _EmissionColor changes take visible effect.
		bumperHousing.GetComponent<Renderer>().material.EnableKeyword("_EMISSION");
	}
	
	private void Update() {
		if (launching && Time.time > launchTime + 0.2) {
			launching = false;
			AudioSource.PlayClipAtPoint(bumperPopReturn, transform.position, marbleMuseSave.effectsVolume);

			Vector3 position = bumperLauncher.transform.position;
			position -= (bumperLauncher.transform.forward.normalized * 0.5f);
			bumperLauncher.transform.position = position;
			bumperHousing.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.black);
		}
	}
	
	private void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name == "Player" && !launching) {
			launching = true;
			launchTime = Time.time;
			Vector3 position = bumperLauncher.transform.position;
			position += (bumperLauncher.transform.forward.normalized * 0.5f);
			bumperLauncher.transform.position = position;
			// Force 1500 with radius 500 from the bumper's position pushes the player directly
			// away from the bumper.
			collision.gameObject.GetComponent<Rigidbody>().AddExplosionForce(1500f, transform.position, 500f);
			AudioSource.PlayClipAtPoint(bumperPop, transform.position, marbleMuseSave.effectsVolume);
			bumperHousing.GetComponent<Renderer>().material.SetColor("_EmissionColor", Color.white*0.3f);
		}
	}
}
