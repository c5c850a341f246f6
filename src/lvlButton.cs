using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lvlButton : MonoBehaviour {

	public Image[] starImages;
	internal int sceneIndex;

	/// <summary>
	/// sceneIndex is a build index. It is never assigned here, so it stays 0 unless something else
	/// sets it.
	/// </summary>
	public void LoadLevel (){
		SceneManager.LoadScene (sceneIndex);
	}


}
