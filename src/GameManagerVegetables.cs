/*
 * Runs the vegetable round as a singleton in three phases: trash, refill and purchase. Start picks
 * random shelf holders to show rotten items and brings in the trash bin after two seconds. Each
 * rotten item thrown away calls CloseTrash, and when none remain the bin leaves and the fresh
 * trolley arrives with copies of the hidden items. When FreshDragScript reports the last fresh
 * placement, endFreshTrollyScene sends the trolley out, builds the purchase list and makes the
 * shelf items draggable, and the trolley's finish callback brings in the purchase trolley, grid
 * and arrows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManagerVegetables : MonoBehaviour
{

    public int numberOfRotten;
    /// <summary>
    /// Set equal to numberOfRotten in Start and decremented by FreshDragScript for each fresh item
    /// placed on the shelf.
    /// </summary>
    public int numberOfFresh;
    public int trolly;
    public Transform[] trollyPositions;
    public GameObject trollyObj;
    public Transform[] purchaseTrollyPositions;
    public GameObject purchaseTrolly;
    public List<ItemHolder> itemHolders;
    public List<ItemHolder> selectedRottenItems;
    /// <summary>
    /// Filled by GeneratPurchaseList; entries are removed as matching items reach the purchase
    /// trolley, and an empty list with numberOfFresh at zero ends the game.
    /// </summary>
    public List<ItemToPurchase> itemToPurchaseList = new List<ItemToPurchase>();

    System.Random rnd = new System.Random();
    public GameObject TrashBox;
    public Animation trashTinAnimation;
    public TweenPosition trashBinTween;
    public GameObject parentToMove;
    public bool canMoveForward;
    public bool canMoveBackward;
    public GameObject arrows;
    public UISprite customerCharacter;
    public GameObject[] itemList;
    public UIGrid grid;
    public AudioClip phewClip;
    public AudioClip  ewwClip;
    public AudioClip letsDoThisClip;
    public AudioClip trashSound;
    public AudioClip putItemIn;
    public AudioClip endGameClip;
    public AudioClip thankYouClip;
    public AudioClip starsClip;
    public GameObject particles;
    public static GameManagerVegetables instance;



    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Only the first 12 holders are candidates, so itemHolders needs at least 12 entries. The copy
    /// is shuffled by a random key per element and the first numberOfItems kept, e.g. 4 gives 4
    /// distinct holders among indices 0 to 11.
    /// </summary>
    public void getRandomRotItems(int numberOfItems)
    {

		List <ItemHolder> temp = new List<ItemHolder>();
		for (int j = 0; j < 12; j++) {
			temp.Add (itemHolders[j]);	
		}

        selectedRottenItems = ((from x in temp orderby rnd.Next() select x).Take(numberOfItems)).ToList();



    }

    // Use this for initialization
    void Start()
    {
        // Each rotten item is replaced by one fresh item, so both counts start equal; after this
        // they are decremented separately, numberOfRotten by CloseTrash.
        numberOfFresh = numberOfRotten;
        getRandomRotItems(numberOfRotten);
        DisableFreshAndEnableRotten();

        Invoke("moveInTrash", 2f);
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

    public void DisableFreshAndEnableRotten()
    {
        // Iterates a fixed 24 holders, so itemHolders needs at least 24 entries. Every rotten
        // object is hidden and every normal item made undraggable before the selected holders are
        // switched to rotten at depth 5.
        for (int i = 0; i <24; i++)
        {
            itemHolders[i].rotten.SetActive(false);
			itemHolders[i].normal.GetComponent<BoxCollider>().enabled = false;
        }

        for (int i = 0; i < selectedRottenItems.Count; i++)
        {
            selectedRottenItems[i].rotten.SetActive(true);
            selectedRottenItems[i].normal.SetActive(false);
            selectedRottenItems[i].rotten.GetComponent<UIWidget>().depth = 5;
        }

    }

    public void openTrash()
    {
        // Speed 1 plays the lid clip forward; CloseTrash sets -1 to play the same clip in reverse.
        trashTinAnimation["TrashTinAnimation"].speed = 1;
        trashTinAnimation.Play();
    }

    public void CloseTrash()
    {
        AudioManager.Instance.PlayAnClip(trashSound);
        trashTinAnimation["TrashTinAnimation"].speed = -1;
        trashTinAnimation.Play();

        // Each call counts one rotten item thrown away; with numberOfRotten 3, the third call
        // reaches zero, the bin leaves and the fresh trolley follows one second later.
        numberOfRotten--;
        if (numberOfRotten <= 0)
        {
            moveOutTrash();
        }

    }

    public void moveInTrash()
    {
        AudioManager.Instance.PlayAnClip(letsDoThisClip);
        trashBinTween.PlayForward();


    }

    public void moveOutTrash()
    {
        AudioManager.Instance.PlayAnClip(ewwClip);
        trashBinTween.PlayReverse();

        Invoke("moveTrollyIn", 1);


    }

    public void moveTrollyIn()
    {
        prepareFreshTrolly();
        trollyObj.GetComponent<TweenPosition>().PlayForward();
    }

    void prepareFreshTrolly()
    {
        for (int i = 0; i < selectedRottenItems.Count; i++)
        {
            // Clone i goes into trolley slot i, which matches the index FreshDragScript uses to
            // send a rejected item back; trollyPositions needs one slot per selected item.
            GameObject go = NGUITools.AddChild(trollyPositions[i].gameObject, selectedRottenItems[i].normal);
            go.SetActive(true);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<UIWidget>().depth = 8;
            go.GetComponent<BoxCollider>().enabled = true;
            FreshDragScript fds = go.GetComponent<FreshDragScript>();
            fds.designatedItemHolder = selectedRottenItems[i];
            fds.itemType = fds.designatedItemHolder.itemType;
            fds.index = i;


        }
    }

    public void endFreshTrollyScene()
    {
        AudioManager.Instance.PlayAnClip(phewClip);
        EventDelegate OnTrolleyDone = new EventDelegate(this, "OnFreshTrollyGone");
        EventDelegate.Add(trollyObj.GetComponent<TweenPosition>().onFinished, OnTrolleyDone);
        trollyObj.GetComponent<TweenPosition>().PlayReverse();
        // The list is built here, before onReached reaches its end-game check, so that check does
        // not see an empty list when the last fresh item is placed.
        GeneratPurchaseList();
    }


    /// <summary>
    /// Finish callback of the leaving trolley: shows the arrows and slides in the purchase trolley
    /// and the grid panel.
    /// </summary>
    void OnFreshTrollyGone()
    {
        arrows.SetActive(true);
        purchaseTrolly.GetComponent<TweenPosition>().PlayForward();
        grid.transform.parent.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// For every holder, disables the holder's own collider when present and makes the normal item
    /// a draggable purchase item with its original collider size.
    /// </summary>
    void enableFreshDragAndDropForPurchasing()
    {
        foreach(ItemHolder it in itemHolders)
        {
            if(it.GetComponent<BoxCollider>() != null)
            {
                it.GetComponent<BoxCollider>().enabled = false;
            }
            it.normal.GetComponent<BoxCollider>().enabled = true;
            it.normal.GetComponent<FreshDragScript>().adjustCollider();
            it.normal.GetComponent<FreshDragScript>().isPurchasing = true;
        }
        
    }

    public void OnMenuListReach()
    {
    }

    public void GeneratPurchaseList()
    {
        // Five distinct random entries of itemList, or all of them if there are fewer, are cloned
        // into the grid, which is repositioned once after all are added.
        List<GameObject> temp = (from x in itemList orderby rnd.Next() select x).Take(5).ToList();
        for (int i = 0; i < temp.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, temp[i].gameObject);
            itemToPurchaseList.Add(go.GetComponent<ItemToPurchase>());              
        }
        grid.Reposition();
                                      
        enableFreshDragAndDropForPurchasing();
    }

    public void endGame()
    {
        StartCoroutine(endGameRoutine());
    }

    /// <summary>
    /// Blocks the screen, plays the end clip and then the thank-you clip, and loads the weight
    /// level 4 s after the call.
    /// </summary>
    IEnumerator endGameRoutine()
    {
        AudioManager.Instance.PlayAnClip(endGameClip);
        ScreenBlocker.instance.turnOn();
        yield return new WaitForSeconds(1.5f);
        AudioManager.Instance.PlayAnClip(thankYouClip);
        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel(LevelLoaderConstants.WEIGHT);
    }


    void Update()
    {
        // The x clamp to between -555 and -67.62 runs before the move, so it takes effect from the
        // next frame; the Vector2 conversion sets z to 0. The parent then moves one unit per
        // second along local x, left while canMoveForward is set, otherwise right while
        // canMoveBackward is set.
        parentToMove.transform.localPosition = new Vector2(Mathf.Clamp(parentToMove.transform.localPosition.x, -555, -67.62f), parentToMove.transform.localPosition.y);
        if (canMoveForward == true)
            parentToMove.transform.Translate(Vector2.left * Time.deltaTime, Space.Self);
        else if (canMoveBackward == true)
            parentToMove.transform.Translate(Vector2.right * Time.deltaTime, Space.Self);
    }





}
