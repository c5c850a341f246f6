using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultWindow : MonoBehaviour {

	/// <summary>
	/// Opens the window with the score in its Text, plays the win sound for a score above 0 and the
	/// fail sound for 0, and keeps the level's best score for the level select.
	/// </summary>
	public void Show (int score) {
		gameObject.SetActive (true);
		GetComponentInChildren<Text> ().text = score.ToString ();

		if (score > 0) {
			SoundManager.Instance.PlayWin ();
		} else {
			SoundManager.Instance.PlayFail ();
		}

		string bestKey = BestScoreKey (SceneManager.GetActiveScene ().buildIndex - 2);
		if (score > PlayerPrefs.GetInt (bestKey, 0)) {
			PlayerPrefs.SetInt (bestKey, score);
		}
	}

	/// <summary>
	/// Level N sits at build index N + 2, as in Tutorial's key.
	/// </summary>
	public static string BestScoreKey (int level) {
		return "Level" + level + "_BestScore";
	}
}
