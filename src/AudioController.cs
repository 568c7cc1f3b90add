/*
 * Plays the marble's sound effects and the level music: one-shot clips play at this object's
 * position, scaled by the saved effects volume, and music plays through the main camera's
 * AudioSource. Start subscribes to CollidingDetector's changed event. Each time the marble first
 * touches a new object, a hit clip chosen by that object's tag plays, and the rolling clip on this
 * object's own AudioSource is switched to match the surface. LateUpdate then sets that rolling
 * source's volume and pitch from the Rigidbody's speed while any contact remains, and silences it
 * otherwise. Win, loss and pause mute the rolling source; Resume and Reset unmute it.
 */
using UnityEngine;
using Save;

public class AudioController : MonoBehaviour {
	
	public AudioClip winSound;
	public AudioClip loseSound;
	public AudioClip pickupSound;
	public AudioClip lastPickupSound;
	public AudioClip secretSound;
	
	public AudioClip woodenHitSound;
	public AudioClip woodenRollSound;

	public AudioClip cardboardHitSound;
	public AudioClip cardboardRollSound;

	public AudioClip plasticHitSound;
	public AudioClip plasticRollSound;

	public AudioClip metalHitSound;
	public AudioClip metalRollSound;
	
	public AudioClip bouncyHitSound;
	
	public AudioClip levelCompleteMusic;
	public AudioClip levelLostMusic;
	
	public AudioClip[] conceptLevelMusic;
	public AudioClip[] prototypeLevelMusic;
	public AudioClip[] productLevelMusic;
		
	private CollidingDetector collidingDetector;
	
	private MarbleMuseSave marbleMuseSave;
	
	/// <summary>
	/// MarbleMuseSave.Instance must be ready and a CollidingDetector must sit on the same
	/// GameObject. Without this subscription no hit or roll sound ever plays.
	/// </summary>
	public void Start () {
		marbleMuseSave = MarbleMuseSave.Instance;
		
		collidingDetector = gameObject.GetComponent<CollidingDetector>();

		collidingDetector.changed += this.CollidingChanged;
	}
	
	/// <summary>
	/// Any unrecognised type string falls back to the concept tracks.
	/// </summary>
	public void PlayLevelStart(string type) {
		AudioClip[] clips;
		switch (type) {
			case "concept":
				clips = conceptLevelMusic;
				break;

			case "prototype":
				clips = prototypeLevelMusic;
				break;

			case "product":
				clips = productLevelMusic;
				break;

			default:
				clips = conceptLevelMusic;
				break;
		}
		// Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1 or 2.
		// The chosen array needs at least one clip.
		int clipIndex = Random.Range(0, clips.Length);
		Camera.main.GetComponent<AudioSource>().clip = clips[clipIndex];
		Camera.main.GetComponent<AudioSource>().PlayDelayed(1f);
	}
	
	public void PlayPickupStar() {
		AudioSource.PlayClipAtPoint(pickupSound, transform.position, marbleMuseSave.effectsVolume);
	}
	
	public void PlayPickupLastStar() {
		AudioSource.PlayClipAtPoint(lastPickupSound, transform.position, marbleMuseSave.effectsVolume);
	}
	
	public void PlaySecretFound() {
		AudioSource.PlayClipAtPoint(secretSound, transform.position, marbleMuseSave.effectsVolume);
	}
	
	public void PlayLevelWon() {
		AudioSource.PlayClipAtPoint(winSound, transform.position, marbleMuseSave.effectsVolume);
		// Muting the rolling source keeps the marble's roll out of the win clip and the completion
		// music.
		GetComponent<AudioSource>().mute = true;
		Camera.main.GetComponent<AudioSource>().clip = levelCompleteMusic;
		Camera.main.GetComponent<AudioSource>().PlayDelayed(1f);
	}
	
	public void PlayUnlock() {
		AudioSource.PlayClipAtPoint(winSound, transform.position, marbleMuseSave.effectsVolume);
	}
	
	public void PlayLevelLost() {
		AudioSource.PlayClipAtPoint(loseSound, transform.position, marbleMuseSave.effectsVolume);
		GetComponent<AudioSource>().mute = true;
		Camera.main.GetComponent<AudioSource>().clip = levelLostMusic;
		Camera.main.GetComponent<AudioSource>().PlayDelayed(1f);
	}
	
	public void Pause() {
		Camera.main.GetComponent<AudioSource>().Pause();
		// The rolling source is muted rather than stopped, so Resume only has to unmute it.
		GetComponent<AudioSource>().mute = true;
	}
	
	public void Resume() {
		Camera.main.GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().mute = false;
	}
	
	/// <summary>
	/// The rolling source is left unmuted but at zero volume until LateUpdate sees a contact. The
	/// music is stopped at the saved music volume, ready for PlayLevelStart.
	/// </summary>
	public void Reset() {
		GetComponent<AudioSource>().mute = false;
		GetComponent<AudioSource>().volume = 0f;
		Camera.main.GetComponent<AudioSource>().volume = marbleMuseSave.musicVolume;
		Camera.main.GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Runs only when CollidingDetector sees an object it was not already touching. Tags without a
	/// hit clip play nothing. The roll clip is swapped and restarted only when it differs, so
	/// rolling from one Wooden piece onto another keeps the clip playing. An untagged or Bouncy
	/// surface returns null and clears the clip.
	/// </summary>
	void CollidingChanged(System.Object sender, MyEventArgs args) {
		Collision collision = args.collision;
		AudioClip hitSound = GetHitSound(collision.gameObject);
		if (hitSound != null) {
			AudioSource.PlayClipAtPoint(hitSound, transform.position, marbleMuseSave.effectsVolume);
		}
		AudioClip rollSound = GetRollSound(collision.gameObject);
		
		if (GetComponent<AudioSource>().clip != rollSound) {
			GetComponent<AudioSource>().clip = rollSound;
			GetComponent<AudioSource>().Play();
		}
	}
	

	private void LateUpdate () {
		if (collidingDetector.IsColliding()) {
			// Volume rises linearly with speed up to 5 units per second. At speed 2.5 with effects
			// volume 0.8, it is 0.5 × 0.8 = 0.4. Any speed of 5 or more caps it at 0.8.
			float volume = Mathf.Clamp((GetComponent<Rigidbody>().velocity.magnitude/5f) * marbleMuseSave.effectsVolume, 0f, marbleMuseSave.effectsVolume);
			GetComponent<AudioSource>().volume = volume;
			// Pitch follows speed alone, reaching 1 at speed 5, so a slow marble sounds lower; at rest
			// both are 0.
			GetComponent<AudioSource>().pitch = Mathf.Clamp(GetComponent<Rigidbody>().velocity.magnitude/5f, 0f, 1f);
		}
		else
			GetComponent<AudioSource>().volume = 0f;
	}
	
	/// <summary>
	/// Bouncy has a hit clip here but falls to the default in GetRollSound.
	/// </summary>
	AudioClip GetHitSound(GameObject gameObject) {
		switch (gameObject.tag) {
			case "Wooden":
				return woodenHitSound;
			
			case "Cardboard":
				return cardboardHitSound;
			
			case "Plastic":
				return plasticHitSound;
			
			case "Metal":
				return metalHitSound;
			
			case "Bouncy":
				return bouncyHitSound;
			
			default:
				return null;
		}
	}
	
	AudioClip GetRollSound(GameObject gameObject) {
		switch (gameObject.tag) {
			case "Wooden":
				return woodenRollSound;
			
			case "Cardboard":
				return cardboardRollSound;
			
			case "Plastic":
				return plasticRollSound;
			
			case "Metal":
				return metalRollSound;
			
			default:
				return null;
		}
	}
}
