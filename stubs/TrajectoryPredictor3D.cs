// Stand-in for the trajectory predictor script: while enabled it works out the launch arc from its
// position along its up axis at velocity under gravity (given with y flipped) as a list of points.
using System.Collections.Generic;
using UnityEngine;

public class TrajectoryPredictor3D : MonoBehaviour {
	public float velocity = 20f;
	public Vector3 gravity;
	public List<Vector3> points = new List<Vector3>();

	void Update() {
		points.Clear();
		Vector3 down = new Vector3(gravity.x, -gravity.y, gravity.z);
		Vector3 start = transform.up.normalized * velocity;
		for (int i = 0; i < 30; i++) {
			float t = i * 0.1f;
			points.Add(transform.position + start * t + down * (0.5f * t * t));
		}
	}

	public void Hide() {
		points.Clear();
	}
}
