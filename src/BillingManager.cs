using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the billing scene: each packet that touches the scanner goes into the bag; once all are in,
/// the notes are paid onto the slots of their value, then the menu loads.
/// </summary>
public class BillingManager : MonoBehaviour {
	public static BillingManager instance;
	public GameObject hand2;
	public GameObject particles;
	public AudioClip particlesClip;
	public int currencyLeft;
	/// <summary>
	/// The packets still to scan.
	/// </summary>
	public List<PurchaseDragScript> packetsList;
	public GameObject scannerLight;
	public Transform bag;
	public AudioClip beepClip;
	public AudioClip endGameClip;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// ScnnerLight calls this when a packet touches the scanner, after it has set the packet's
	/// isPurchsing.
	/// </summary>
	public void lightRoutineRoutine () {
		StartCoroutine (lightRoutine ());
	}

	IEnumerator lightRoutine () {
		PurchaseDragScript packet = packetsList.Find (p => p.isPurchsing);
		scannerLight.SetActive (true);
		AudioManager.Instance.PlayAnClip (beepClip);
		yield return new WaitForSeconds (0.3f);
		scannerLight.SetActive (false);
		// The packet's moveToPosition takes the last entry off the list, so it must stand last.
		packetsList.Remove (packet);
		packetsList.Add (packet);
		packet.gameObject.SendMessage ("moveToPosition", bag);
		if (packetsList.Count == 0) {
			hand2.SetActive (true);
		}
	}

	public void endGame () {
		StartCoroutine (endGameRoutine ());
	}

	IEnumerator endGameRoutine () {
		AudioManager.Instance.PlayAnClip (endGameClip);
		ScreenBlocker.instance.turnOn ();
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (LevelLoaderConstants.SELECTION);
	}
}
