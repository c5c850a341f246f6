/*
 * On contact, disables a touched rope segment's joint and signals its parent, and sends Activate
 * to a touching player or cargo.
 */
using UnityEngine;

public class CircularSaw : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Rope") {
			col.gameObject.GetComponent<DistanceJoint2D> ().enabled = false;
			col.transform.parent.SendMessage ("Activate");
		}

		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Cargo") {
			col.transform.SendMessage ("Activate");
		}

	}
}
