// Stand-in for the iTween animation library: MoveTo along a path and LookTo toward a point, over a
// time with easing, then the oncomplete message. Each tween is a component the frame loop updates.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutCubic }

	private Vector3[] path;
	private Vector3 fromAngles, toAngles;
	private float time, elapsed;
	private EaseType easeType;
	private string oncomplete;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static iTween Add(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.easeType = args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.easeInOutCubic;
		tween.oncomplete = args["oncomplete"] as string;
		return tween;
	}

	/// <summary>From where the object is, through each node of "path".</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = Add(target, args);
		tween.path = new[] { target.transform.position }.Concat((Vector3[])args["path"]).ToArray();
	}

	public static void LookTo(GameObject target, Hashtable args) {
		iTween tween = Add(target, args);
		Vector3 d = ((Vector3)args["lookTarget"] - target.transform.position).normalized;
		tween.fromAngles = target.transform.eulerAngles;
		tween.toAngles = new Vector3((float)(-Math.Asin(d.y) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
	}

	float Ease(float p) {
		if (easeType == EaseType.linear)
			return p;
		return p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(-2 * p + 2, 3) / 2;
	}

	/// <summary>The point a share of the way along the path's length.</summary>
	Vector3 PointOnPath(float share) {
		float length = 0;
		for (int i = 1; i < path.Length; i++)
			length += Vector3.Distance(path[i - 1], path[i]);
		float left = share * length;
		for (int i = 1; i < path.Length; i++) {
			float segment = Vector3.Distance(path[i - 1], path[i]);
			if (left <= segment && segment > 0)
				return path[i - 1] + (path[i] - path[i - 1]) * (left / segment);
			left -= segment;
		}
		return path[path.Length - 1];
	}

	static float Angle(float from, float to, float share) {
		float delta = ((to - from) % 360 + 540) % 360 - 180;
		return from + delta * share;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float done = Mathf.Clamp(time > 0 ? elapsed / time : 1f, 0f, 1f), eased = Ease(done);
		if (path != null)
			transform.position = PointOnPath(eased);
		else
			transform.eulerAngles = new Vector3(Angle(fromAngles.x, toAngles.x, eased), Angle(fromAngles.y, toAngles.y, eased), Angle(fromAngles.z, toAngles.z, eased));
		if (done >= 1f) {
			Destroy(this);
			if (oncomplete != null)
				gameObject.SendMessage(oncomplete);
		}
	}
}
