using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives each lvlButton under it, in order, its level's build index (level N sits at build index
/// N + 2, so the first button loads 3), and lights as many of its starImages as the level's best
/// score earns: its share of 100 times the number of stars, rounded up.
/// </summary>
public class LevelSelect : MonoBehaviour {

	void Start () {
		lvlButton[] buttons = GetComponentsInChildren<lvlButton> ();
		for (int i = 0; i < buttons.Length; i++) {
			int level = i + 1;
			buttons [i].sceneIndex = level + 2;

			Image[] stars = buttons [i].starImages;
			int lit = Mathf.CeilToInt (PlayerPrefs.GetInt (ResultWindow.BestScoreKey (level), 0) / 100f * stars.Length);
			for (int s = 0; s < stars.Length; s++) {
				stars [s].enabled = s < lit;
			}
		}
	}
}
