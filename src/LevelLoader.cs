using UnityEngine;

/// <summary>
/// The loading scene's script: loads the level that the menu wrote to LEVELTOLOAD.
/// </summary>
public class LevelLoader : MonoBehaviour {

	void Start () {
		Application.LoadLevel (PlayerPrefs.GetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.SELECTION));
	}
}
