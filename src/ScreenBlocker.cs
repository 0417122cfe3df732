/*
 * Blocks touches by enabling this object's BoxCollider, either until Turnoff is called or for a
 * given number of seconds.
 */
using UnityEngine;
using System.Collections;

public class ScreenBlocker : MonoBehaviour {
	public static ScreenBlocker instance;
	void Awake(){
		instance = this;
	}

	public void turnOn(float duration)
	{
		StartCoroutine (turnOnRoutine (duration));
	}
	/// <summary>
	/// Overlapping timed calls each disable the collider when their own wait ends.
	/// </summary>
	IEnumerator turnOnRoutine(float duration)
	{
		GetComponent<BoxCollider>().enabled = true;
		yield return new WaitForSeconds (duration);
		GetComponent<BoxCollider>().enabled = false;
	}

	public void turnOn()
	{
		GetComponent<BoxCollider>().enabled = true;
	}
	public void Turnoff()
	{
		GetComponent<BoxCollider>().enabled = false;
	}
}
