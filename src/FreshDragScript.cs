/*
 * Handles dragging a fresh item onto a shelf holder of the same type or, in the purchasing phase,
 * onto the purchase trolley. An accepted drop tweens the item to its target, and the tween's
 * finish callback onReached plays effects and updates the counters on
 * GameManagerVegetables.instance. Any other drop tweens the item back and signals an invalid move.
 * Widget depths 4, 8 and 10 order the item while resting, travelling and being dragged.
 * isPurchasing is set by the game manager and chooses the home that a rejected item returns to.
 */
using UnityEngine;


public class FreshDragScript : UIDragDropItem
{
    public ItemType itemType;
    public int index;
    public ItemHolder designatedItemHolder;
    /// <summary>
    /// Original BoxCollider size and center, read in Start before any ResizeCollider call, so
    /// adjustCollider can restore them.
    /// </summary>
    Vector3 colliderSize;
    Vector3 colliderPos;
    Vector3 position;
    TweenPosition tp;
    /// <summary>
    /// Set true by GameManagerVegetables when purchasing begins; it picks the return target in
    /// returnToPosition, the depths in moveToPosition, and whether onReached counts the item as a
    /// fresh placement.
    /// </summary>
    public bool isPurchasing = false;

    // Use this for initialization
    void Start()
    {

        colliderSize = GetComponent<BoxCollider>().size;
        colliderPos = GetComponent<BoxCollider>().center;
        // Items given a designated holder, such as the trolley copies made by prepareFreshTrolly,
        // get their collider fitted to the widget.
        if (designatedItemHolder != null) {
            GetComponent<UIWidget>().ResizeCollider();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void StartDragging()
    {
        // Depth 10 draws the dragged item above resting items (4) and travelling items (8).
        GetComponent<UIWidget>().depth = 10;
        base.StartDragging();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            ItemHolder it = surface.GetComponent<ItemHolder>();
            if (it != null)
            {               
                // The drop is accepted only on a holder with the same ItemType. The target is read
                // from the holder's current normal object before the holder records this object as
                // its new normal, so that order must stay.
                if (itemType == it.itemType)
                {
                    moveToPosition(it.normal.transform);
                	it.normal = gameObject;
                    transform.parent = surface.transform;  
                	  
                }
                else {
                    returnToPosition();
                }
            }
            else if (surface.tag == "PurchaseTrolly")
            {
                // checkifCorrect both tests and consumes the matching list entry, so a second item
                // of the same type is refused once its entry is gone.
                if (checkifCorrect())
                {
                    // Turned off so an item that was put in the trolley cannot be dragged again.
                    GetComponent<BoxCollider>().enabled = false;
                    // Takes the first slot, in array order, that has no child yet.
                    for (int i = 0; i < GameManagerVegetables.instance.purchaseTrolly.GetComponent<PurchaseTrolly>().Positions.Length; i++)
                    {                        
                        if (GameManagerVegetables.instance.purchaseTrolly.GetComponent<PurchaseTrolly>().Positions[i].transform.childCount == 0)
                        {
                            transform.parent = GameManagerVegetables.instance.purchaseTrolly.GetComponent<PurchaseTrolly>().Positions[i].transform;
                            moveToPosition(GameManagerVegetables.instance.purchaseTrolly.GetComponent<PurchaseTrolly>().Positions[i].transform);
                            break;
                        }
                    }
                  
                }
                else {
                    returnToPosition();
                }
            }
            else {
                returnToPosition();
            }
        }
        else {
            returnToPosition();
        }
           // Runs after every outcome so the base drag state is closed.
           base.OnDragDropEnd();
       
    }

    public override void OnDragDropStart()
    {
        // Scales from the current scale up to 1.2 over 0.3 s; returnToPosition and onReached play
        // this same tween in reverse to shrink the item back.
        TweenScale ts = GetComponent<TweenScale>();
        ts.from = transform.localScale;
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.duration = .3f;
        ts.PlayForward();
        base.OnDragDropStart();
       
    }

    /// <summary>
    /// Rejected drop: flags the invalid move and tweens the item home. While purchasing, home is
    /// the parent holder's normalPosition; otherwise it is the trolley slot for index, e.g. index 2
    /// returns to trollyPositions[2].
    /// </summary>
    void returnToPosition()
    {
        InvalidMovement.instance.Invalid();
        GetComponent<UIWidget>().depth = 8;
        tp = gameObject.AddComponent<TweenPosition>();  
        tp.from = transform.position;
        if (isPurchasing == true)
        {
            tp.to = transform.parent.GetComponent<ItemHolder>().normalPosition;
        }
        else {
            tp.to = GameManagerVegetables.instance.trollyPositions[index].position;
        }
         
        tp.worldSpace = true;
        tp.duration = .3f;
        tp.PlayForward();
        GetComponent<BoxCollider>().enabled = true;
        // The tween lasts 0.3 s and its component is destroyed at 0.4 s, so each return adds its
        // own TweenPosition and later drops it.
        Destroy(tp, .4f);
        if (isPurchasing == true)
        {
            // Purchase-phase items settle at the resting depth 4 after the depth 8 set above.
            GetComponent<UIWidget>().depth = 4;
        }
        GetComponent<TweenScale>().PlayReverse();

    }

    /// <summary>
    /// Finish callback of the move tween from moveToPosition: spawns the particle prefab on the
    /// item, plays the stars clip and shrinks the item back.
    /// </summary>
    void onReached()
    {
        GameObject starTxt = NGUITools.AddChild(transform.gameObject, GameManagerVegetables.instance.particles);
        starTxt.transform.localPosition = new Vector3(starTxt.transform.localPosition.x, starTxt.transform.localPosition.y, -100);
        AudioManager.Instance.PlayAnClip(GameManagerVegetables.instance.starsClip);

        TweenScale ts = GetComponent<TweenScale>();
      
        ts.duration = .3f;
        ts.PlayReverse();
        // Only shelf placements count down numberOfFresh; at zero the fresh-trolley scene ends,
        // and that also builds the purchase list.
        if (isPurchasing == false)
        {
            GameManagerVegetables.instance.numberOfFresh--;
            if (GameManagerVegetables.instance.numberOfFresh <= 0)
            {
                GameManagerVegetables.instance.endFreshTrollyScene();
            }
        }
        // The game ends once checkifCorrect has emptied the purchase list and no fresh items
        // remain, e.g. after the fifth of five listed items lands in the trolley while
        // numberOfFresh is already 0.
        if (GameManagerVegetables.instance.itemToPurchaseList.Count <= 0 && GameManagerVegetables.instance.numberOfFresh <= 0)
        {
            GameManagerVegetables.instance.endGame();
        }
                
        Destroy(tp);
       
    }


    /// <summary>
    /// Tweens the item in world space to the target over 0.3 s and registers onReached by name as
    /// the finish callback. Depth is 4 on the shelf and 8 while purchasing.
    /// </summary>
    void moveToPosition(Transform targetLocation) {

        GetComponent<UIWidget>().depth = 4;
        if (isPurchasing == true)
        {
            GetComponent<UIWidget>().depth = 8;
        }
        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = transform.position;       
        tp.to = targetLocation.position;
        tp.worldSpace = true;
        tp.duration = .3f;
        tp.PlayForward();

        EventDelegate ed = new EventDelegate(this, "onReached");
        EventDelegate.Add(tp.onFinished, ed);
        AudioManager.Instance.PlayAnClip(GameManagerVegetables.instance.putItemIn);

    }

    /// <summary>
    /// Restores the collider size and center captured in Start, undoing ResizeCollider; called when
    /// the purchasing phase enables dragging.
    /// </summary>
    public void adjustCollider() {
        GetComponent<BoxCollider>().size = colliderSize;
        GetComponent<BoxCollider>().center = colliderPos;
    }

    /// <summary>
    /// Searches the purchase list for the first entry with this item's type. On a hit it shows that
    /// entry's tick, removes the entry and returns at once, so the loop never continues over the
    /// changed list.
    /// </summary>
    bool checkifCorrect() {
        foreach(ItemToPurchase it in GameManagerVegetables.instance.itemToPurchaseList) {
            if (it.itemType == itemType)
            {
                it.tick.SetActive(true);
                GameManagerVegetables.instance.itemToPurchaseList.Remove(it);
                GameManagerVegetables.instance.itemToPurchaseList.TrimExcess();
                return true;
            }
        }
        return false;
    }

}
