using UnityEngine;

/// <summary>
/// The level's state. completed ends input, hazards and scoring; paused holds input and sound.
/// </summary>
public class LevelManager : MonoBehaviour {
	public bool completed = false;
	public bool paused = false;

	/// <summary>
	/// The level's manager is looked up on first use and cached. It is null where a scene has none.
	/// </summary>
	private static LevelManager instance = null;
	public static LevelManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(LevelManager)) as LevelManager;
			}
			return instance;
		}
	}
}
