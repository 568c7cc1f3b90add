/*
 * Keeps the camera at a zoomed offset from the player and fades objects in its line of sight. Each
 * frame it raycasts along the camera's forward direction for the camera-to-player distance. Each
 * hit renderer gets a transparent shader at 0.4 alpha, and objects faded last frame but not hit
 * now are restored. Original shaders are cached by instance ID so they can be put back. The local
 * position then eases toward the starting offset scaled by PlayerController.GetZoomLevel().
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {
	
	public GameObject player;
	public float offsetMultiplier = 3f;
	public int zoomSpeed = 1;
	
	/// <summary>
	/// Keyed by instance ID string. Entries are added on first fade and never removed, so a restore
	/// always uses the shader first seen on that object.
	/// </summary>
	Dictionary<string, Shader> shaders = new Dictionary<string, Shader> ();
	List<GameObject> transparentGameObjects = new List<GameObject> ();
	private float distance;
	
	private PlayerController playerController;
	private Vector3 startingOffset;
	private Vector3 targetPosition;
	
	private void Start () {
		playerController = player.GetComponent<PlayerController>();
		startingOffset = transform.localPosition;
	}
	
	private void Update () {
		List<GameObject> newTransparentGameObjects = new List<GameObject> ();
		
		// Set transparency of objects between camera and player
		var distance = Vector3.Distance(transform.position, player.transform.position);
		RaycastHit[] hits = Physics.RaycastAll(transform.position, transform.forward, distance);
		foreach (RaycastHit hit in hits) {
			GameObject gameObject = null;
			if (hit.collider.GetComponentInParent<Renderer> () != null) {
				gameObject = hit.collider.GetComponentInParent<Renderer> ().gameObject;
			}
			// The Contains check stops an object hit by several colliders from being faded twice
			// in one frame.
			if (gameObject != null && !newTransparentGameObjects.Contains (gameObject)) {
				// An object already faded last frame is dropped from the old list, so the restore
				// loop below leaves it transparent.
				if (transparentGameObjects.Contains (gameObject)) {
					transparentGameObjects.Remove (gameObject);
				}
				else {
					setTransparent (gameObject, true);
				}
				newTransparentGameObjects.Add (gameObject);
			}
		}
		
		// Clear transparency from previous transparent objects
		foreach (GameObject item in transparentGameObjects) {
			setTransparent(item, false);
		}
		
		transparentGameObjects = newTransparentGameObjects;
		
		// With a starting offset of (0, 2, -4) and zoom level 1.5, the target is (0, 3, -6).
		targetPosition = startingOffset * playerController.GetZoomLevel();
		// Set camera distance and zoom
		if (Vector3.Distance (transform.localPosition, targetPosition) > 0.1f)
			transform.localPosition = Vector3.Slerp(transform.localPosition, targetPosition, zoomSpeed * Time.timeScale * Time.deltaTime);
		else if (!transform.localPosition.Equals(targetPosition))
			transform.localPosition = targetPosition;
	}
	
	private void setTransparent(GameObject obj, bool transparent) {
		string key = obj.GetInstanceID ().ToString ();
		if (!shaders.ContainsKey (key)) {
			shaders.Add(key, obj.GetComponent<Renderer>().material.shader);
		}
		obj.GetComponent<Renderer>().material.shader = transparent ? Shader.Find("Transparent/Diffuse") : shaders[key];
		Color color = obj.GetComponent<Renderer>().material.color;
		color.a = transparent ? 0.4f : 1f;
		obj.GetComponent<Renderer>().material.color = color;
	}
}
