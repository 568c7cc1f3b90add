/*
 * Shows this object's renderer only while an object named Player is touching it, and hides it
 * again when that contact ends.
 */
using UnityEngine;
 
public class InvisibleWalkwayController : MonoBehaviour {
	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.name == "Player")
			gameObject.GetComponent<Renderer>().enabled = true;
	}
	
	void OnCollisionExit (Collision collision) {
		if (collision.gameObject.name == "Player")
			gameObject.GetComponent<Renderer>().enabled = false;
	}
}
