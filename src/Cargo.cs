/*
 * Holds the cargo's type, and on Activate waits one second and then opens the level's result
 * window with a score of 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Cargo : MonoBehaviour {
	public enum CargoTypes {Simple, Heavy, Building, Fragile};
	public CargoTypes type;

	public void Activate() {
		StartCoroutine ("ShowResult");
	}

	IEnumerator ShowResult() {
		yield return new WaitForSeconds (1f);
		GameObject.FindGameObjectWithTag ("EndPlace").GetComponent<EndPlace> ().resultWindow.Show (0);
	}


}
