using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour {
	public float speed = 1f;
	public float distance = 1f;
	public Vector3 direction;

	private float curDistance;

	// Use this for initialization
	void Start () {
		curDistance = 0;
	}

	public void Activate() {
		StartCoroutine ("MoveUp");
	}

	public void Deactivate() {
		StopCoroutine ("MoveUp");
	}

	IEnumerator MoveUp() {
		// Moves by speed a step until it has gone distance, so speed 1 with distance 1 gives one
		// move. Deactivate only pauses, because curDistance keeps the progress.
		while (curDistance < distance) {
			transform.position += direction * speed;
			curDistance += speed;
			yield return new WaitForSeconds (.01f);
		}
	}

}
