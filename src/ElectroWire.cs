/*
 * Touching the wire sends Activate to the player object, which destroys the drone, unless the
 * level is already completed.
 */
using UnityEngine;

public class ElectroWire : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Player" && !LevelManager.Instance.completed) {
			col.gameObject.GetComponent<HeliController> ().SendMessage ("Activate");
		}
	}
}
