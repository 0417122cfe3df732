using UnityEngine;

public class UIManager : MonoBehaviour {
	public static UIManager instance;
	public GameObject ratePanel;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Shows the rate panel. RATE is stored so that later returns to the menu show an ad instead.
	/// </summary>
	public void showRate () {
		ratePanel.SetActive (true);
		PlayerPrefs.SetInt (LevelLoaderConstants.RATE, 1);
	}
}
