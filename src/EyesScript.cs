    using UnityEngine;
using System.Collections;

public class EyesScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Integer overload: the first blink comes after 1 or 2 s.
		StartCoroutine (eyesRoutine (Random.Range(1,3)));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator eyesRoutine(float delay){
		yield return new WaitForSeconds (delay);
		// Each blink hides the sprite 0.5 s, then shows it 2 s.
		while (true) {
			GetComponent<UISprite>().enabled = false;
			yield return new WaitForSeconds (0.5f);
			GetComponent<UISprite>().enabled = true;
			yield return new WaitForSeconds (2f);
		}
	}
}
