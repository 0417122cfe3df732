using UnityEngine;

/// <summary>
/// Plays the wrong-move sound for the drag scripts and managers.
/// </summary>
public class InvalidMovement : MonoBehaviour {
	public static InvalidMovement instance;
	public AudioClip invalidClip;

	void Awake () {
		instance = this;
	}

	public void Invalid () {
		AudioManager.Instance.PlayAnClip (invalidClip);
	}
}
