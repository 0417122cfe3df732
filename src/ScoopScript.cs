using UnityEngine;

public class ScoopScript : MonoBehaviour {
	public static ScoopScript instance;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Shows IceCreamManager's Scoop sprite in the flavour text names and plays this object's
	/// animation.
	/// </summary>
	public void playAnimation (string text) {
		IceCreamManager.Instance.Scoop.spriteName = text;
		IceCreamManager.Instance.Scoop.gameObject.SetActive (true);
		GetComponent<Animation> ().Play ();
	}
}
