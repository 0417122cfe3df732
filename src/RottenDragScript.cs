/*
 * Lets a rotten item be dragged into the trash bin. OnDragDropStart performs the drag setup itself
 * without calling the base method, then scales the item up. A drop on a Trash-tagged surface
 * re-parents the item under the bin, tweens it to a fixed local spot and then plays its own
 * Animation. EndTrashAnimation counts the item through CloseTrash and destroys it. Any other drop
 * tweens the item back to its holder.
 */
using UnityEngine;

public class RottenDragScript : UIDragDropItem {

    public TweenPosition tp;
    public Vector3 initialPos;


    // Use this for initialization
    void Start () {
        initialPos = gameObject.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public override void StartDragging()
    {
        // Depth 10 keeps the dragged item drawn above the shelf while it moves.
        GetComponent<UIWidget>().depth = 10;
        base.StartDragging();

       
    }

    public override void OnDragDropStart()
    {

        // Guarded so the item is registered in draggedItems only once.
        if (!draggedItems.Contains(this)) draggedItems.Add(this);

        if (mDragScrollView != null) // if we are a button which also uses drag scroll view
            mDragScrollView.enabled = false;

        // One input component is disabled, checked in the order button, 3D collider, 2D collider,
        // so the item does not block the surface under the release point.
        if (mButton != null) // if we are a button
            mButton.isEnabled = false;
        else if (mCollider != null)  // if we are a normal collider
            mCollider.enabled = false;
        else if (mCollider2D != null) // if we are a 2D collider
            mCollider2D.enabled = false;

        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);

        // Re-parent the item
        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;

        Vector3 pos = mTrans.localPosition;
        // Places the item at the current touch point, converted from screen to world by the UI
        // camera and then into the item's local space, with z flattened to 0.
        pos = mTrans.InverseTransformPoint(UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
        pos.z = 0f;
        mTrans.localPosition = pos;

        // Running position tweens and springs are stopped so they do not move the item against the
        // drag.
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween != null) tween.enabled = false;

        SpringPosition spring = GetComponent<SpringPosition>();
        if (spring != null) spring.enabled = false;

        NGUITools.MarkParentAsChanged(gameObject);
        // A grid or table that held the item lays itself out again now that the item has left.
        if (mTable != null) mTable.repositionNow = true;
        if (mGrid != null) mGrid.repositionNow = true;

                TweenScale ts = GetComponent<TweenScale>();
        ts.from = transform.localScale;
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.duration = .3f;
        ts.PlayForward();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            if (surface.tag == "Trash")
            {
                doGetInTrashAnimation();

            }
            else
            {
                returnToPosition();
            }

        }
        else
        {
            returnToPosition();
        }

        base.OnDragDropEnd();

    }

    void returnToPosition() 
    {

        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = transform.position;
        // Target is the holder object of the ItemHolder on the item's current parent.
        tp.to = transform.parent.GetComponent<ItemHolder>().holder.transform.position;
        tp.worldSpace = true;
        tp.duration = .3f;
        tp.PlayForward();
        // onReached runs when the tween finishes; it removes the tween component and shrinks the
        // item back.
        EventDelegate ed = new EventDelegate(this, "onReached");
        EventDelegate.Add(tp.onFinished, ed);
        GetComponent<BoxCollider>().enabled = true;
        InvalidMovement.instance.Invalid();

    }

    void onReached()
    {
        NGUITools.Destroy(tp);
        TweenScale ts = GetComponent<TweenScale>();
        ts.duration = .3f;
        ts.PlayReverse();
    }

    void doGetInTrashAnimation()
    {
        // Re-parented before the tween so the start position and the fixed target (25.84, 164, 0)
        // are both local to TrashBox; worldSpace false keeps the tween in those local coordinates.
        gameObject.transform.parent = GameManagerVegetables.instance.TrashBox.transform;
        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = transform.localPosition;
        tp.to = new Vector3(25.84f, 164f, 0f);
        tp.duration = .2f;
        tp.worldSpace = false;


        TweenScale ts = GetComponent<TweenScale>();
        ts.from = transform.localScale;
        // Reset after retargeting, so the forward play starts from the current scale.
        ts.ResetToBeginning();
        ts.to = Vector3.one;
        // The scale tween runs 1 s toward scale 1, while the move takes 0.2 s.
        ts.duration = 1f;

        tp.PlayForward();
        ts.PlayForward();

        // trashScaleDown runs when the 0.2 s move ends; the lid starts opening as the item starts
        // moving.
        EventDelegate ed = new EventDelegate(this, "trashScaleDown");
        EventDelegate.Add(tp.onFinished, ed);
        GameManagerVegetables.instance.openTrash();

    }

    void trashScaleDown()
    {
        // Depth 8 puts the item at the travelling depth before its own Animation plays.
        GetComponent<UIWidget>().depth = 8;
        GetComponent<Animation>().Play();

    }

    /// <summary>
    /// Reports one rotten item to CloseTrash, which may send the bin away, and then destroys this
    /// item.
    /// </summary>
    public void EndTrashAnimation()
    {
        GameManagerVegetables.instance.CloseTrash();
        NGUITools.Destroy(gameObject);

    }



}
