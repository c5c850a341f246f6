using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs. Each is on unless the player turned it off.
/// </summary>
public class PlayerData {
	private static PlayerData instance = new PlayerData ();
	public static PlayerData Instance {
		get { return instance; }
	}

	public bool Sound {
		get { return Get ("Sound"); }
		set { Set ("Sound", value); }
	}

	public bool Vibro {
		get { return Get ("Vibro"); }
		set { Set ("Vibro", value); }
	}

	public bool Tutor {
		get { return Get ("Tutor"); }
		set { Set ("Tutor", value); }
	}

	bool Get (string key) {
		return PlayerPrefs.GetInt (key, 1) == 1;
	}

	void Set (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}
}
