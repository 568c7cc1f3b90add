using UnityEngine;
using Save;

/// <summary>
/// Attach to the marble; slows it while it is inside a trigger named dragName and scales its
/// rolling sound with speed.
/// </summary>
public class DragBoxController : MonoBehaviour
{
	public float drag = 5.0f;
	public string dragName = "DragCube";
	
	private float defaultDrag;
	private bool defaultDragStored = false;
	private int zonesInside = 0;

	private MarbleMuseSave marbleMuseSave;

	private void Start()
	{
		marbleMuseSave = MarbleMuseSave.Instance;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == dragName)
		{
			// The pre-zone drag is captured only on the first entry, so overlapping or repeated
			// zones cannot store the raised value as the default.
			if (!defaultDragStored)
			{
				defaultDrag = GetComponent<Rigidbody>().drag;
				defaultDragStored = true;
			}
				
			zonesInside++;
			GetComponent<Rigidbody>().drag = drag;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		// The default comes back only when the marble has left every zone it entered.
		if (other.gameObject.name == dragName && --zonesInside == 0)
			GetComponent<Rigidbody>().drag = defaultDrag;
	}

	private void LateUpdate()
	{
		// Speed 5 or more plays at full effects volume; e.g. speed 2.5 with volume 0.8 gives 0.4.
		// Pitch follows speed alone, up to 1 at speed 5; a still marble is silent.
		float volume = Mathf.Clamp(GetComponent<Rigidbody>().velocity.magnitude / 5.0f * marbleMuseSave.effectsVolume, 0f, marbleMuseSave.effectsVolume);
		GetComponent<AudioSource>().volume = volume;
		GetComponent<AudioSource>().pitch = Mathf.Clamp(GetComponent<Rigidbody>().velocity.magnitude / 5.0f, 0f, 1f);
	}
}
