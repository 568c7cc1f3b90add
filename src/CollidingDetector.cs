/*
 * Tracks which objects this body touches, counting enter and exit callbacks per object.
 * IsColliding is true while any count is above zero. The changed event fires only when an object
 * goes from uncounted to counted, and it carries that Collision; AudioController uses it to choose
 * sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollidingDetector : MonoBehaviour {
	private Dictionary<GameObject, int> colliding = new Dictionary<GameObject, int>();
	public event System.EventHandler <MyEventArgs> changed;
	
	public bool IsColliding() {
		return colliding.Count > 0;
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject != null) {
			GameObject collidingGameObject = collision.gameObject;
			if (colliding.ContainsKey(collidingGameObject)) {
				// A repeated enter for an object already counted, such as a second collider on it,
				// only raises the count and fires no event.
				colliding[collidingGameObject]++;
			}
			else {
				colliding.Add(collidingGameObject, 1);
				if (changed != null) {
					MyEventArgs args = new MyEventArgs();
					args.collision = collision;
					changed(this, args);
				}
			}
		}
	}
	
	void OnCollisionExit(Collision collision) {
		if (collision.gameObject != null) {
			GameObject collidingGameObject = collision.gameObject;
			// An exit for an object that was never counted is ignored, so counts cannot go below
			// zero.
			if (colliding.ContainsKey(collidingGameObject)) {
				colliding[collidingGameObject]--;
				if (colliding[collidingGameObject] == 0) {
					colliding.Remove(collidingGameObject);
				}
			}
		}		
	}
}

public class MyEventArgs: System.EventArgs {
	public Collision collision { get; set; }
}
