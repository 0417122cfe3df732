/*
 * Places a dragged toy or sends it back: a drop on an ItemHolder of its type, or on the purchase
 * trolley while the purchase list holds its type, tweens it there, and any other drop tweens it
 * back. When a placing tween ends, onReached advances the round through the shared GameManagerToys
 * instance.
 */
using UnityEngine;

/// <summary>
/// FreshDragScript's two jobs for the toys shop. With isPurchasing false it restocks a shelf holder
/// from the supplies trolley. With isPurchasing true it is bought from the shelf into the purchase
/// trolley.
/// </summary>
public class NewToysDragScript : UIDragDropItem
{
    public ItemType itemType;
    public int index;
    public ItemHolder designatedItemHolder;
    Vector3 colliderSize;
    Vector3 colliderPos;
    TweenPosition tp;
    public bool isPurchasing = false;

    void Start()
    {
        // Size and center are saved before ResizeCollider changes them, so adjustCollider can put
        // them back later.
        colliderSize = GetComponent<BoxCollider>().size;
        colliderPos = GetComponent<BoxCollider>().center;
        if (designatedItemHolder != null) {
            GetComponent<UIWidget>().ResizeCollider();
        }
    }

    public override void StartDragging()
    {
        // Depth 10 draws the dragged item above the 8 and 4 set elsewhere.
        GetComponent<UIWidget>().depth = 10;
        base.StartDragging();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        ItemHolder it = surface != null ? surface.GetComponent<ItemHolder>() : null;
        // The && makes checkifCorrect, which ticks and removes a list entry, run only for a
        // trolley drop.
        if (it != null && itemType == it.itemType)
        {
            // The target is read from the holder's old normal before normal becomes this item; in
            // the other order the item would tween to itself.
            moveToPosition(it.normal.transform);
            it.normal = gameObject;
            transform.parent = surface.transform;
        }
        else if (it == null && surface != null && surface.tag == "PurchaseTrolly" && checkifCorrect())
        {
            // A bought item can't be dragged again; it goes into the first slot with no children.
            GetComponent<BoxCollider>().enabled = false;
            // If every slot already has a child, the loop ends without moving the item.
            foreach (GameObject position in GameManagerToys.instance.purchaseTrolly.GetComponent<PurchaseTrolly>().Positions)
            {
                if (position.transform.childCount == 0)
                {
                    transform.parent = position.transform;
                    moveToPosition(position.transform);
                    break;
                }
            }
        }
        else {
            returnToPosition();
        }
        // Only OnDragDropEnd runs, not the base release, so the collider keeps whatever state it
        // had after the branch above.
        base.OnDragDropEnd();
    }

    public override void OnDragDropStart()
    {
        TweenScale ts = GetComponent<TweenScale>();
        // from is the scale at drag start, which the later PlayReverse calls return to.
        ts.from = transform.localScale;
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.duration = .3f;
        ts.PlayForward();
        base.OnDragDropStart();
    }

    void returnToPosition()
    {
        InvalidMovement.instance.Invalid();
        GetComponent<UIWidget>().depth = 8;
        tp = gameObject.AddComponent<TweenPosition>();
        tp.from = transform.position;
        // A shelf item returns to its parent ItemHolder's normalPosition and a restock item to
        // trollyPositions[index], so index must be in range.
        if (isPurchasing == true)
        {
            tp.to = transform.parent.GetComponent<ItemHolder>().normalPosition;
        }
        else {
            tp.to = GameManagerToys.instance.trollyPositions[index].position;
        }
        tp.worldSpace = true;
        tp.duration = .3f;
        tp.PlayForward();
        GetComponent<BoxCollider>().enabled = true;
        // No onFinished is added, so a return never calls onReached; the 0.3 s tween is removed at
        // 0.4 s.
        Destroy(tp, .4f);
        if (isPurchasing == true)
        {
            GetComponent<UIWidget>().depth = 4;
        }
        GetComponent<TweenScale>().PlayReverse();
    }

    /// <summary>
    /// Runs by name when the tween from moveToPosition finishes. The purchase list is built only
    /// after restocking, so only a bought item can end the round.
    /// </summary>
    void onReached()
    {
        GameObject go = NGUITools.AddChild(gameObject, GameManagerToys.instance.particles);
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -100);
        AudioManager.Instance.PlayAnClip(GameManagerToys.instance.sparkelsClip);

        TweenScale ts = GetComponent<TweenScale>();
        ts.duration = .3f;
        ts.PlayReverse();
        if (isPurchasing == false)
        {
            // With three missing, the third arrival brings the count to 0 and ends the supplies
            // scene.
            GameManagerToys.instance.numberOfMissing--;
            if (GameManagerToys.instance.numberOfMissing <= 0)
            {
                GameManagerToys.instance.endSuppliesTrollyScene();
            }
        }
        else if (GameManagerToys.instance.itemToPurchaseList.Count <= 0)
        {
            // checkifCorrect removed this item's entry at the drop, so the last bought item finds
            // the list empty.
            GameManagerToys.instance.endGame();
        }
        Destroy(tp);
    }

    void moveToPosition(Transform targetLocation)
    {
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

        // onReached is looked up by its name string, so renaming it stops the arrival handling.
        EventDelegate ed = new EventDelegate(this, "onReached");
        EventDelegate.Add(tp.onFinished, ed);
        AudioManager.Instance.PlayAnClip(GameManagerToys.instance.putItemIn);
    }

    public void adjustCollider() {
        GetComponent<BoxCollider>().size = colliderSize;
        GetComponent<BoxCollider>().center = colliderPos;
    }

    /// <summary>
    /// Ticks and removes the first list entry of this type.
    /// </summary>
    bool checkifCorrect() {
        // Returning right after Remove keeps the loop off the changed list; one drop takes only
        // the first entry of its type.
        foreach (ItemToPurchase it in GameManagerToys.instance.itemToPurchaseList) {
            if (it.itemType == itemType)
            {
                it.tick.SetActive(true);
                GameManagerToys.instance.itemToPurchaseList.Remove(it);
                return true;
            }
        }
        return false;
    }
}
