/*
 * Lets an object catch fire from particles tagged Fire and be put out by particles tagged Water.
 * While burning, its sprite colour and hp fade; if it is not doused, it leaves optional ash and is
 * destroyed. A rope segment spreads fire to every sibling under its parent at once. Burning cargo,
 * the player, or a segment of a cargo rope also opens the result window with a score of 0 after
 * one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flammable : MonoBehaviour {
	public GameObject smokePrefab;
	public GameObject ashPrefab;
	public GameObject dousePrefab;

	public int hp = 100;

	internal bool burning;
	private GameObject burnSmoke;
	private GameObject ash;
	private GameObject douseSmoke;

	void OnParticleCollision (GameObject collObject) {
		if (collObject.tag == "Fire" && !burning) {
			if (gameObject.tag == "Rope") {
				// Each child of the parent needs a Flammable, because its burning flag is read
				// directly.
				foreach (Transform tr in transform.parent) {
					if (!tr.GetComponent<Flammable> ().burning) {
						tr.GetComponent<Flammable> ().burning = true;
						tr.GetComponent<Flammable> ().startBurn ();
					}
				}

			} else {
				burning = true;
				startBurn ();
			}

		}
		if (collObject.CompareTag ("Water") && burning) {
			burning = false;
			StopBurn ();
		}
	}

	public void startBurn () {
		if (GetComponent<SpriteRenderer> () != null) {
			GetComponent<SpriteRenderer> ().color = new Color32 (255, 200, 0, 255);
		}
		burnSmoke = Instantiate (smokePrefab, transform.position + new Vector3 (0,0,-0.02f), Quaternion.identity) as GameObject;
		burnSmoke.transform.SetParent (transform);
		burnSmoke.transform.localScale = new Vector3 (1f,1f,1f);
		burnSmoke.transform.localRotation = Quaternion.Euler (0f, 0f, 90);

		StartCoroutine ("Burn");

		if (gameObject.CompareTag ("Cargo") || gameObject.CompareTag ("Player")) {
			if (PlayerData.Instance.Vibro) {
				Handheld.Vibrate ();
			}
			StartCoroutine ("ShowResult");
		}
		if (gameObject.CompareTag ("Rope") && transform.parent.gameObject.GetComponent<Rope>() != null && transform.parent.gameObject.GetComponent<Rope>().cargoRope == true) {
			if (PlayerData.Instance.Vibro) {
				Handheld.Vibrate ();
			}
			StartCoroutine ("ShowResult");
		}


			
		
	}

	IEnumerator Burn () {
		// With hp 100, s starts at 1.0 and drops by 0.02 every 0.2 s until it falls below 0.2,
		// which takes about 40 steps or 8 seconds; hp tracks the remaining percentage.
		float s = hp * .01f;
		while (s >= 0.2f) {	
			if (GetComponent<SpriteRenderer> () != null) {
				GetComponent<SpriteRenderer> ().color = new Color (s, s * .7f, 0, 1f);
			}
			hp = Mathf.FloorToInt (s * 100f);
			yield return new WaitForSeconds (.2f);
			s -= 0.02f;
		}

		if (ashPrefab != null) {
			ash = Instantiate (ashPrefab, transform.position, transform.rotation) as GameObject;
			ash.transform.SetParent (transform);
			ash.transform.localScale = new Vector3 (1f,1f,1f);
			ash.transform.localRotation = Quaternion.Euler (0f, 0f, 90);
			// The ash is placed relative to this object and then detached, so it remains after
			// this object is destroyed below.
			ash.transform.SetParent (null);
		}

		DestroyObject (gameObject);
	}

	void StopBurn () {
		// Dousing keeps the reduced hp, so a later fire restarts Burn from that value.
		StopCoroutine ("Burn");
		DestroyObject (burnSmoke);

		douseSmoke = Instantiate (dousePrefab, transform.position, transform.rotation) as GameObject;
		douseSmoke.transform.SetParent (transform);
		douseSmoke.transform.localScale = new Vector3 (1f,1f,1f);
		douseSmoke.transform.localRotation = Quaternion.Euler (0f, 0f, 90);

		DestroyObject (douseSmoke, 1f);
	}

	IEnumerator ShowResult() {
		yield return new WaitForSeconds (1f);
		GameObject.FindGameObjectWithTag ("EndPlace").GetComponent<EndPlace> ().resultWindow.Show (0);
	}
}
