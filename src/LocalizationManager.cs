using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives the words of the current language. Resources/Words.txt holds them all: a header line
/// with the language codes, then a line a key, separated by tabs.
/// </summary>
public class LocalizationManager : MonoBehaviour {
	public static LocalizationManager instance;

	private Dictionary<string, string> words = new Dictionary<string, string> ();

	// Set in Awake, so that it exists by any Start.
	void Awake () {
		instance = this;
		SetLang ("EN");
	}

	public void SetLang (string code) {
		string[] lines = Resources.Load<TextAsset> ("Words").text.Split ('\n');
		int column = System.Array.IndexOf (lines [0].TrimEnd ('\r').Split ('\t'), code);
		words.Clear ();
		for (int i = 1; i < lines.Length; i++) {
			string[] cells = lines [i].TrimEnd ('\r').Split ('\t');
			if (cells.Length > column) {
				words [cells [0]] = cells [column];
			}
		}
	}

	public string GetWord (string key) {
		return words [key];
	}
}
