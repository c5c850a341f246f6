/*
 * Shows a step-by-step tutorial unless this level's tutorial was already finished or the player
 * turned tutorials off. While it shows, drone control and camera following are off, and each
 * physics step places the camera and this panel near the current step's object. Next advances the
 * step; after the last step it restores control and the camera, hides the panel and records that
 * this level's tutorial is done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {
	public GameObject[] objects;
	public string[] tutorStrings;

	private Text tutorText;
	private int curString;

	internal bool enableTutorial = true;
	private bool showTutorPanel = true;

	// Use this for initialization
	void Start () {
		// The key uses the build index minus 2, so the scene at build index 3 reads
		// Level1_TutorEnabled.
		string lvlKey = "Level" + (SceneManager.GetActiveScene().buildIndex - 2) + "_TutorEnabled";
		if (PlayerPrefs.HasKey (lvlKey)) {
			enableTutorial = bool.Parse(PlayerPrefs.GetString(lvlKey));
		}

		if (enableTutorial && PlayerData.Instance.Tutor) {

			if (HeliController.Instance) {
				HeliController.Instance.enabled = false;
			}

			gameObject.SetActive (true);

			tutorText = GetComponentInChildren<Text> ();
			if (Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow> ()) {
				Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow> ().enabled = false;
			}

			// An empty objects entry stands for the drone.
			if (objects[curString] == null) {
				objects[curString] = HeliController.Instance.gameObject;
			}

			Camera.main.transform.position = objects[curString].transform.position + new Vector3(0f,1f,-4f);
			GetComponent<RectTransform> ().position = Camera.main.WorldToScreenPoint (objects [curString].transform.position + new Vector3(0f,2f,0f));
			tutorText.text = LocalizationManager.instance.GetWord(tutorStrings [curString]);
		} else {
			showTutorPanel = false;
			gameObject.SetActive (false);
		}
	}

	public void Next() {
		curString += 1;
		// With 3 objects, steps 0 to 2 show text, and the tutorial ends when curString reaches 3.
		if (objects.Length < (curString + 1)) {
			if (HeliController.Instance) {
				HeliController.Instance.enabled = true;
			}

			if (Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow> ()) {
				Camera.main.GetComponent<UnityStandardAssets._2D.Camera2DFollow> ().enabled = true;
			}

			showTutorPanel = false;
			gameObject.SetActive (false);

			// Stored as the string False, which bool.Parse reads back in Start.
			PlayerPrefs.SetString("Level" + (SceneManager.GetActiveScene().buildIndex - 2) + "_TutorEnabled", "False");
		} else {
			if (objects[curString] == null) {
				objects[curString] = HeliController.Instance.gameObject;
			}

			tutorText.text = LocalizationManager.instance.GetWord (tutorStrings [curString]);
		}
	}

	void FixedUpdate() {
		if (showTutorPanel) {
			Camera.main.transform.position = objects[curString].transform.position + new Vector3(0f,1f,-4f);
			GetComponent<RectTransform> ().position = Camera.main.WorldToScreenPoint (objects [curString].transform.position + new Vector3(0f,2f,0f));
		}
	}
}
