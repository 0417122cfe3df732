/*
 * Runs a timed scene sequence. At start it marks random holders among the first twelve as missing,
 * then after two seconds slides in a trolley with copies of their items. endSuppliesTrollyScene
 * sends it back, and tween-finished callbacks then chain a purchase trolley, a grid filled with
 * five random items, and purchase dragging. endGame blocks the screen, plays two clips and loads
 * the billing level.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManagerBeauty : MonoBehaviour {
	public int numberOfMissing;
	public List<ItemHolder> itemHolders;
	public List<ItemHolder> selectedMissingtems;
	public List<ItemToPurchase> itemToPurchaseList = new List<ItemToPurchase>();
	public GameObject suppliesTrolly;
	public GameObject purchaseTrolly;
	public Transform[] trollyPositions;
	public GameObject[] itemList;
	public AudioClip phewClip;
	public AudioClip letsDoThisClip;
	public AudioClip putItemIn;
	public AudioClip endGameClip;
	public AudioClip thankYouClip;
	public AudioClip particlesSound;
	public UIGrid grid;
	public GameObject particles;
	private System.Random rnd = new System.Random();
	/// <summary>
	/// Set in Awake with no duplicate check, so the last instance to awaken is the one others
	/// reach.
	/// </summary>
	public static GameManagerBeauty instance;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// Must run before DisableAndEnableMissing and the delayed moveTrollyIn, which both read
		// selectedMissingtems.
		this.getMissingItems (this.numberOfMissing);
		this.DisableAndEnableMissing ();
		Invoke ("moveTrollyIn", 2f);
		
		// Missing key defaults to 0, meaning sound on; any nonzero value silences all audio.
		int muted = PlayerPrefs.GetInt("muted",0);
		if (muted == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shuffles the first twelve holders by random keys and takes numberOfItems; for example 3
	/// gives three distinct holders, while more than twelve yields twelve. itemHolders needs at
	/// least twelve entries.
	/// </summary>
	public void getMissingItems(int numberOfItems){
		var middleList = new List<ItemHolder> ();
		for (int i = 0; i < 12; i++)
			middleList.Add (itemHolders [i]);
		this.selectedMissingtems = middleList.OrderBy(x=> rnd.Next()).Take(numberOfItems).ToList();
	}

	void DisableAndEnableMissing(){
		// First resets every holder, then the second loop swaps the selected ones to their rotten
		// object.
		for (int i = 0; i < this.itemHolders.Count; i++) {
			this.itemHolders [i].rotten.SetActive (false);
			this.itemHolders [i].normal.GetComponent<BoxCollider> ().enabled = false;
		}
		for (int i = 0; i < this.selectedMissingtems.Count; i++) {
			this.selectedMissingtems [i].rotten.SetActive (true);
			this.selectedMissingtems [i].normal.SetActive (false);
			this.selectedMissingtems [i].rotten.GetComponent<UIWidget> ().depth = 5;
		}
	}

	void prepareSuppliesTrolly(){
		// Needs one trollyPositions slot per selected item; copies get depth 8 to draw above the
		// rotten depth of 5.
		for (int i = 0; i < this.selectedMissingtems.Count; i++) {
			var item = NGUITools.AddChild (this.trollyPositions [i].gameObject, this.selectedMissingtems [i].normal);
			item.SetActive (true);
			item.transform.localPosition = Vector3.zero;
			item.GetComponent<UIWidget> ().depth = 8;
			item.GetComponent<BoxCollider> ().enabled = true;
			NewBeautyDragScript script = item.GetComponent<NewBeautyDragScript> ();
			script.designatedItemHolder = this.selectedMissingtems [i];
			script.itemType = script.designatedItemHolder.itemType;
			script.index = i;
		}
	}

	public void moveTrollyIn(){
		AudioManager.Instance.PlayAnClip (letsDoThisClip);
		this.prepareSuppliesTrolly ();
		suppliesTrolly.GetComponent<TweenPosition> ().PlayForward ();
	}

	public void endSuppliesTrollyScene(){
		AudioManager.Instance.PlayAnClip (phewClip);
		EventDelegate eventDelegate = new EventDelegate (this, "OnSuppliesTrollyGone");
		// Runs OnSuppliesTrollyGone once the reverse tween finishes.
		EventDelegate.Add (this.suppliesTrolly.GetComponent<TweenPosition> ().onFinished, eventDelegate);
		this.suppliesTrolly.GetComponent<TweenPosition> ().PlayReverse ();
	}

	void OnSuppliesTrollyGone(){
		purchaseTrolly.GetComponent<TweenPosition> ().PlayForward ();
		grid.transform.parent.GetComponent<TweenPosition> ().PlayForward ();

		EventDelegate eventDelegate = new EventDelegate (this, "onGridReached");
		EventDelegate.Add (this.grid.transform.parent.GetComponent<TweenPosition> ().onFinished, eventDelegate);
	}

	void onGridReached(){
		StartCoroutine (this.GeneratePurchaseListRoutine ());
	}

	IEnumerator GeneratePurchaseListRoutine(){
		// Five distinct random prefabs, or fewer if itemList is shorter.
		List<GameObject> tempList = this.itemList.OrderBy(x=> rnd.Next()).Take(5).ToList();

		for (int i = 0; i < tempList.Count; i++) {
			GameObject item = NGUITools.AddChild (grid.gameObject, tempList [i].gameObject);
			this.itemToPurchaseList.Add (item.GetComponent<ItemToPurchase> ());
			// Repositions before the 0.3 second wait, so each item shows and scales up in its slot
			// in turn.
			this.grid.Reposition ();
			yield return new WaitForSeconds (0.3f);
			item.GetComponent<UISprite> ().enabled = true;
			item.GetComponent<TweenScale> ().PlayForward ();
		}
		enableSuppliesDragAndDropForPurchasing ();
	}

	void enableSuppliesDragAndDropForPurchasing(){
		foreach (ItemHolder itemHolder in this.itemHolders) {
			// Disabling the holder's own collider lets drags reach its normal item.
			if (itemHolder.GetComponent<BoxCollider> () != null)
				itemHolder.GetComponent<BoxCollider> ().enabled = false;
			itemHolder.normal.GetComponent<BoxCollider> ().enabled = true;
			itemHolder.normal.GetComponent<NewBeautyDragScript> ().adjustCollider ();
			itemHolder.normal.GetComponent<NewBeautyDragScript> ().isPurchasing = true;
		}
	}

	public void endGame(){
		StartCoroutine (this.endGameRoutine ());
	}

	public void Home(){

	}

	IEnumerator endGameRoutine(){
		AudioManager.Instance.PlayAnClip (this.endGameClip);
		ScreenBlocker.instance.turnOn ();
		// About four seconds pass in total before the billing level loads.
		yield return new WaitForSeconds (1.5f);
		AudioManager.Instance.PlayAnClip (this.thankYouClip);
		yield return new WaitForSeconds (2.5f);
		Application.LoadLevel(LevelLoaderConstants.BILLING);
	}
}
