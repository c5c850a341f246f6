/*
 * Switches a fan's wind area effector, particles, animation and sound on or off together.
 * selfActive sets the starting state and reverses the meaning of the signals, so a fan that starts
 * on is turned off by Activate and back on by Deactivate.
 */
using UnityEngine;

public class Fan : MonoBehaviour {

	public bool selfActive = false;

	private Transform wind;
	private ParticleSystem particles;
	private AudioSource soundSource;

	// Use this for initialization
	void Start () {
		if (GetComponent<AudioSource> ()) {
			soundSource = GetComponent<AudioSource> ();
		}

		// A child named Wind must hold the AreaEffector2D and, within its children, the
		// ParticleSystem.
		wind = transform.FindChild ("Wind");
		particles = wind.GetComponentInChildren<ParticleSystem> ();

		if (selfActive) {
			SetActive ();
		} else {
			SetInactive ();
		}
	}

	public void Activate() {
		if (selfActive) {
			SetInactive ();
		} else {
			SetActive ();
		}
	}

	public void Deactivate() {
		if (selfActive) {
			SetActive ();
		} else {
			SetInactive ();
		}
	}

	void SetActive() {
		wind.GetComponent<AreaEffector2D> ().enabled = true;
		particles.Play ();
		GetComponent<Animator> ().enabled = true;

		GetComponent<SoundController> ().idleEnabled = true;
		soundSource.mute = false;
	}

	void SetInactive() {
		wind.GetComponent<AreaEffector2D> ().enabled = false;
		particles.Stop ();
		GetComponent<Animator> ().enabled = false;

		GetComponent<SoundController> ().idleEnabled = false;
		soundSource.mute = true;
	}
}
