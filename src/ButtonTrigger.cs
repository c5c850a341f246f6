/*
 * Acts as a pressure button. While a collider not tagged Button stays in its trigger, the button
 * sinks until it has moved 0.04 units and then sends Activate to Target once. When such a collider
 * leaves, Target gets Deactivate and the button resets after 0.04 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonTrigger : MonoBehaviour {
	public GameObject Target;
	private bool pressed = false;
	private float curPos = 0f;
	private Vector3 initialPos;
	private SoundController sound;

	// Use this for initialization
	void Start () {
		initialPos = transform.localPosition;
		if (GetComponent<SoundController> ()) {
			sound = GetComponent<SoundController> ();
		}
	}

	void OnTriggerStay2D(Collider2D other) {
		if (!other.gameObject.CompareTag ("Button") && !pressed) {
			// The sink grows by the frame time, so with a 0.02 s physics step the button reaches
			// the 0.04 depth after about two steps.
			curPos -= Time.deltaTime;
			if (Mathf.Abs (curPos) >= .04f) {
				pressed = true;
				Target.SendMessage ("Activate");
				if (sound) {
					sound.Activate ();
				}
			}
			// curPos is the total sink, so the button sits curPos below its initial position.
			transform.localPosition = initialPos + new Vector3 (0f, curPos, 0f);
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (!other.gameObject.CompareTag ("Button")) {
			StartCoroutine("UnpressButton");
			Target.SendMessage ("Deactivate");
		}
	}

	IEnumerator UnpressButton() {
		yield return new WaitForSeconds (.04f);
		transform.localPosition = initialPos;
		curPos = 0f;
		pressed = false;
	}
}
