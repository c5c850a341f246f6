/*
 * Flies the drone by turning horizontal and vertical input into forces applied each physics step
 * in the body's own frame, and handles its destruction. A lazily found static Instance lets other
 * scripts reach it. When the level is completed or paused, no new input is read, but the last
 * forces keep being applied. Entering any trigger other than level bounds, wind or buttons
 * destroys the drone, which ends the level and shows a result of 0 after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class HeliController : MonoBehaviour {

	public float liftForce = 5f;
	public float moveForce = 2.5f;

	private Rigidbody2D body;
	private float hAxis;
	private float vAxis;
	public GameObject explosion;
	public Sprite heliDestroyed;
	private Vector2 upForce;
	private Vector2 sideForce;

	private AudioSource soundSource;
	private SoundController soundContr;

	private static HeliController instance = null;
	public static HeliController Instance {
		get { 
			if (instance == null) {
				instance = FindObjectOfType (typeof(HeliController)) as HeliController;
			}
			return instance;
		}
		private set { }
	}


	// Use this for initialization
	void Awake () {
		body = GetComponent<Rigidbody2D> ();
		if (GetComponent<AudioSource> ()) {
			soundSource = GetComponent<AudioSource> ();
		}
		if (GetComponent<SoundController> ()) {
			soundContr = GetComponent<SoundController> ();
		}

	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate() {
		if (soundSource != null) {
			// Engine pitch rises with speed: at 4 units/s the pitch is 0.8 + 0.2 = 1.0.
			soundSource.pitch = .8f + body.velocity.magnitude * .05f;
		}

		if (!LevelManager.Instance.completed && !LevelManager.Instance.paused) {
			soundContr.idleEnabled = true;
			if (Application.platform == RuntimePlatform.Android) {
				hAxis = CrossPlatformInputManager.GetAxis ("Horizontal");
				vAxis = CrossPlatformInputManager.GetAxis ("Vertical");
			} else {
				hAxis = Input.GetAxis ("Horizontal");
				vAxis = Input.GetAxis ("Vertical");	
			}


			if (Mathf.Abs (vAxis) < .1f) { //compensation for the gravity
				upForce = Vector2.up * liftForce * .3f;
			} else {
				upForce = Vector2.up * liftForce * vAxis;
			}

			// Descent is capped at a fifth of liftForce: with liftForce 5 and full down input, a
			// force of -5 is limited to -1.
			if (upForce.y < -.2f * liftForce) {
				upForce = new Vector2 (0f, -.2f * liftForce);
			}

			sideForce = Vector2.right * hAxis * moveForce;
		} else {
			soundContr.idleEnabled = false;
		}

		body.AddRelativeForce (upForce + sideForce);

	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (!collider.gameObject.CompareTag ("LevelBound") && !collider.gameObject.CompareTag ("Wind") && !collider.gameObject.CompareTag ("Button") && !LevelManager.Instance.completed) {
			Activate ();
		}
	}

	public void Activate() {
		LevelManager.Instance.completed = true;
		StartCoroutine ("DestroyDrone");
	}


	IEnumerator DestroyDrone() {
		if (PlayerData.Instance.Vibro) {
			Handheld.Vibrate ();
		}

		if (soundContr) {
			soundContr.idleSound = null;
			soundContr.idleEnabled = false;
			soundContr.Activate ();
		}

		// Disabling the component stops FixedUpdate, so no further forces or pitch changes are
		// applied.
		Instance.enabled = false;
		GetComponent<SpriteRenderer> ().sprite = heliDestroyed;
		GetComponent<Animator> ().enabled = false;
		explosion.SetActive (true);
		yield return new WaitForSeconds (1f);
		GameObject.FindGameObjectWithTag ("EndPlace").GetComponent<EndPlace> ().resultWindow.Show (0);
	}


}
