/*
 * Sends Activate to this object's components after pauseTime seconds and then Deactivate after
 * activeTime seconds, alternating without end. The coroutineStarted flag stops FixedUpdate from
 * starting a second wait while one is pending.
 */
using UnityEngine;
using System.Collections;

public class ActivationTimer : MonoBehaviour {

	public float activeTime = 1f;
	public float pauseTime = 1f;

	private bool active = false;
	private bool coroutineStarted = false;

	void FixedUpdate () {
		if (!coroutineStarted) {
			if (!active) {
				StartCoroutine ("CoroutineActivate");
			} else {
				StartCoroutine ("CoroutineDeactivate");
			}
		}
	}

	IEnumerator CoroutineActivate() {
		coroutineStarted = true;
		yield return new WaitForSeconds (pauseTime);
		transform.SendMessage ("Activate");
		active = true;
		coroutineStarted = false;
	}

	IEnumerator CoroutineDeactivate() {
		coroutineStarted = true;
		yield return new WaitForSeconds (activeTime);
		transform.SendMessage ("Deactivate");
		active = false;
		coroutineStarted = false;
	}
}
