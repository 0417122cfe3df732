using UnityEngine;
using StartApp;


public class StartAppBackPlugin : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		// The app quits only when StartApp's onBackPressed returns false.
		if (Input.GetKeyUp(KeyCode.Escape)  && !StartAppWrapper.onBackPressed(this.gameObject.name)) {
			exit ();    
		}

	}

	void exit()
	{
		Application.Quit ();
	}

}
