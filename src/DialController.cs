/*
 * Each frame, sets the middle and inner dials to the negated local Euler angles of zRotation and
 * xRotation, so they turn against that tilt. LateUpdate runs after every Update, so it reads the
 * angles as they stand for this frame.
 */
using UnityEngine;

public class DialController : MonoBehaviour {
	
	public GameObject outerDial;
	public GameObject middleDial;
	public GameObject innerDial;
	public GameObject view;
	public GameObject zRotation;
	public GameObject xRotation;
	
	
	private void Start () {
	}
	
	private void LateUpdate () {
		middleDial.transform.localEulerAngles = zRotation.transform.localEulerAngles * -1f;
		innerDial.transform.localEulerAngles = xRotation.transform.localEulerAngles * -1f;
	}
}
