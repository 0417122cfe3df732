/*
 * Keeps one audio manager alive across scene loads, plays clips on temporary objects and resets a
 * saved level key when the application quits.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	private static AudioManager _instance;

	public static AudioManager Instance{
		get{ return _instance;}
	}

	void Awake () {

		if (_instance != null && _instance != this) { 
			Destroy (this.gameObject);
		} else {
			_instance = this;
			DontDestroyOnLoad (this);
		}
	}

	public void PlayAnClip(AudioClip clip) {
		GameObject go = new GameObject ();
		AudioSource audioSource = go.AddComponent<AudioSource> ();
		audioSource.clip = clip;
		audioSource.bypassEffects = true;
		audioSource.bypassListenerEffects = true;
		audioSource.bypassReverbZones = true;
		audioSource.Play ();
		// The temporary object is destroyed after the clip's length, so each call cleans up after
		// playback.
		Destroy (go, clip.length);
	}

	void OnApplicationQuit() {
		PlayerPrefs.SetString(LevelLoaderConstants.LASTLEVELLOADED, LevelLoaderConstants.NON);
	}
}
