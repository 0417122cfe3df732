/*
 * Runs a toy-shelf round as a singleton. At start it picks random shelf holders to show as
 * missing, and after two seconds it brings in a supplies trolley holding copies of those items.
 * endSuppliesTrollyScene sends that trolley out; its finish callback brings in the purchase
 * trolley and the list grid, and the grid's arrival starts a coroutine that fills the grid with
 * five random list entries and then makes the shelf items draggable for purchasing. endGame plays
 * two clips behind a screen blocker and loads the billing level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManagerToys : MonoBehaviour {

    public int numberOfMissing;
    public List<ItemHolder> itemHolders;
    public List<ItemHolder> selectedMissingtems;
    /// <summary>
    /// One shared generator for both the missing-item pick and the purchase-list pick.
    /// </summary>
    System.Random rnd = new System.Random();

    public GameObject suppliesTrolly;
    public GameObject purchaseTrolly;
    public Transform[] trollyPositions;
    

    /// <summary>
    /// Filled by GeneratePurchaseListRoutine with the ItemToPurchase of each list entry it spawns.
    /// </summary>
    public List<ItemToPurchase> itemToPurchaseList = new List<ItemToPurchase>();

    public GameObject[] itemList;
    public AudioClip phewClip;
    public AudioClip letsDoThisClip;
    public AudioClip putItemIn;
    public AudioClip endGameClip;
    public AudioClip thankYouClip;
    public AudioClip sparkelsClip;
    public UIGrid grid;

    public GameObject particles;

	/// <summary>
	/// Set in Awake so other objects can reach the manager; a later instance replaces it.
	/// </summary>
	public static GameManagerToys instance;

	void Awake()
	{
		instance = this;
	}

    // Use this for initialization
    void Start () {
        getMissingItems(numberOfMissing);
        DisableAndEnableMissing();
        // Delayed two seconds; by then the missing items are already chosen and hidden.
        Invoke("moveTrollyIn", 2);

	    // A stored 0, which is also what PlayerPrefs returns for a key never set, means sound on;
	    // any other value mutes.
	    int valueInt = PlayerPrefs.GetInt("muted");
        if (valueInt == 0)
        
        {
            AudioListener.volume = 1;

        }
        else
        {
            AudioListener.volume = 0;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Copies itemHolders, orders the copy by a fresh random key per element and keeps the first
    /// numberOfItems, giving distinct positions, e.g. 3 from 12 holders gives 3 different entries;
    /// asking for more than exist returns all of them.
    /// </summary>
    public void getMissingItems(int numberOfItems)
    {
        List<ItemHolder> temp = new List<ItemHolder>();
        for(int j = 0; j < itemHolders.Count; j++)
        {
            temp.Add(itemHolders[j]);
        }

        selectedMissingtems = ((from x in temp orderby rnd.Next() select x).Take(numberOfItems)).ToList();



    }

    /// <summary>
    /// First hides every rotten object and makes every normal item undraggable, then for each
    /// selected holder shows the rotten object at depth 5 and hides the normal one.
    /// </summary>
    void DisableAndEnableMissing()
    {
        for (int i = 0; i < itemHolders.Count; i++)
        {
            itemHolders[i].rotten.SetActive(false);
            itemHolders[i].normal.GetComponent<BoxCollider>().enabled = false;
        }

        for (int i = 0; i < selectedMissingtems.Count; i++)
        {
            selectedMissingtems[i].rotten.SetActive(true);
            selectedMissingtems[i].normal.SetActive(false);
            selectedMissingtems[i].rotten.GetComponent<UIWidget>().depth = 5;
        }

    }


    void prepareSuppliesTrolly()
    {
        for (int i = 0; i < selectedMissingtems.Count; i++)
        {
            // Holder i's normal item is cloned into trolley slot i, so there must be at least as
            // many slots as selected holders; the clone is activated because its source was hidden
            // in DisableAndEnableMissing.
            GameObject go = NGUITools.AddChild(trollyPositions[i].gameObject, selectedMissingtems[i].normal);
            go.SetActive(true);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<UIWidget>().depth = 8;
            go.GetComponent<BoxCollider>().enabled = true;
            // The clone's drag script receives its target holder, that holder's item type and its
            // slot index.
            NewToysDragScript tds = go.GetComponent<NewToysDragScript>();
            tds.designatedItemHolder = selectedMissingtems[i];
            tds.itemType = tds.designatedItemHolder.itemType;
            tds.index = i;


        }
    }

    public void moveTrollyIn()
    {
        AudioManager.Instance.PlayAnClip(letsDoThisClip);
        prepareSuppliesTrolly();
        suppliesTrolly.GetComponent<TweenPosition>().PlayForward();
    }

    public void endSuppliesTrollyScene()
    {
        AudioManager.Instance.PlayAnClip(phewClip);
        // The callback is added before the reverse play, so OnSuppliesTrollyGone runs once the
        // trolley has finished leaving.
        EventDelegate OnTrolleyDone = new EventDelegate(this, "OnSuppliesTrollyGone");
        EventDelegate.Add(suppliesTrolly.GetComponent<TweenPosition>().onFinished, OnTrolleyDone);
        suppliesTrolly.GetComponent<TweenPosition>().PlayReverse();
    }


    void OnSuppliesTrollyGone()
    {
        purchaseTrolly.GetComponent<TweenPosition>().PlayForward();
        grid.transform.parent.GetComponent<TweenPosition>().PlayForward();
        EventDelegate OnGridReached = new EventDelegate(this, "onGridReached");
        // onGridReached runs when the grid's parent finishes sliding in, so list entries appear
        // only after the panel is in place.
        EventDelegate.Add(grid.transform.parent.GetComponent<TweenPosition>().onFinished, OnGridReached);
    }

    void onGridReached()
    {
        StartCoroutine(GeneratePurchaseListRoutine());
    }
    /// <summary>
    /// Picks five distinct random entries of itemList, or fewer if it holds fewer. For each one it
    /// adds a clone to the grid, repositions the grid, waits 0.3 s, then shows the clone and scales
    /// it in. Shelf dragging is enabled only after the last entry.
    /// </summary>
    IEnumerator  GeneratePurchaseListRoutine()
    {
        List<GameObject> tempList = (from x in itemList orderby rnd.Next() select x).Take(5).ToList();
        for (int i = 0; i < tempList.Count; i++)
        {


            GameObject go = NGUITools.AddChild(grid.gameObject, tempList[i].gameObject);
            itemToPurchaseList.Add(go.GetComponent<ItemToPurchase>());
            grid.Reposition();
            yield return new WaitForSeconds(.3f);
            go.GetComponent<UISprite>().enabled = true;
            go.GetComponent<TweenScale>().PlayForward();
            
                
                         

        }
        enableSuppliesDragAndDropForPurchasing();
    }

    void enableSuppliesDragAndDropForPurchasing()
    {
        // For every holder, turns off the holder's own collider when it has one, then enables the
        // normal item's collider, restores its original size and marks it as purchasing.
        foreach (ItemHolder it in itemHolders)
        {
            if (it.GetComponent<BoxCollider>() != null)
            {
                it.GetComponent<BoxCollider>().enabled = false;
            }
            it.normal.GetComponent<BoxCollider>().enabled = true;
            it.normal.GetComponent<NewToysDragScript>().adjustCollider();
            it.normal.GetComponent<NewToysDragScript>().isPurchasing = true;
        }
    }

    public void endGame()
    {
        StartCoroutine(endGameRoutine());
    }

    /// <summary>
    /// Blocks the screen and plays the end clip, plays the thank-you clip after 1.5 s, and loads
    /// the billing level 2.5 s later, 4 s after the call.
    /// </summary>
    IEnumerator endGameRoutine()
    {
        AudioManager.Instance.PlayAnClip(endGameClip);
        ScreenBlocker.instance.turnOn();
        yield return new WaitForSeconds(1.5f);
        AudioManager.Instance.PlayAnClip(thankYouClip);
        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel(LevelLoaderConstants.BILLING);
    }
}
