using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class lvlButton : MonoBehaviour {

	public Image[] starImages;
	internal int sceneIndex;

	/// <summary>
	/// sceneIndex is a build index, given by the LevelSelect that the button stands under.
	/// </summary>
	public void LoadLevel (){
		SceneManager.LoadScene (sceneIndex);
	}


}
