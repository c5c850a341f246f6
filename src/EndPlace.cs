/*
 * Waits for cargo touching it to come to rest, then scores how close it lies to the PlaceRect
 * child. It shows that score, disables and mutes the drone, and marks the level completed.
 */
using UnityEngine;

public class EndPlace : MonoBehaviour {
	public ResultWindow resultWindow;

	private Rigidbody2D block;
	private Transform place;
	private bool cargoStopped = false;

	// Use this for initialization
	void Start () {
		place = transform.FindChild ("PlaceRect");
	}
		
	void OnCollisionStay2D(Collision2D coll) {
		if (coll.gameObject.CompareTag ("Cargo") && !cargoStopped && !LevelManager.Instance.completed) {
			block = coll.gameObject.GetComponent<Rigidbody2D> ();
			// The cargo counts as stopped only when it moves slower than 0.2 units/s and turns
			// slower than 0.1 degrees/s.
			if (block.velocity.magnitude < .2f && Mathf.Abs (block.angularVelocity) < .1f) {
				cargoStopped = true;
				showResult ();
			}
		}
	}

	void showResult() {
		int accur = CalculateAccuracy (place, block.transform);
		resultWindow.Show (accur);
		HeliController.Instance.enabled = false;
		HeliController.Instance.gameObject.GetComponent<AudioSource> ().mute = true;
		LevelManager.Instance.completed = true;
	}


	int CalculateAccuracy(Transform place, Transform block) {
		float posAccur = Vector2.Distance (place.position, block.position);
		float rotAccur = Quaternion.Angle (place.rotation, block.rotation);
	
		// The score falls linearly with distance: 0.3 units off gives 0.7, and 1 unit or more
		// gives 0.
		float posRes = Mathf.Clamp (1f - posAccur, 0f, 1f);


		if (block.GetComponent<Cargo> ().type == Cargo.CargoTypes.Building) {
			// Building cargo also loses score with rotation: 15 degrees off multiplies by 1 -
			// 15/45 = 0.667, and 45 degrees or more gives 0.
			posRes *= (1f - Mathf.Clamp01 (rotAccur / 45f));
		}
		posRes *= 100f;

		return Mathf.CeilToInt (posRes);
		}
}
