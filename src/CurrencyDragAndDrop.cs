/*
 * Drag-and-drop handling for one currency note in billing. A press plays a sound and tweens the
 * note up to 1.2 scale. A drop on a surface tagged "currency" whose CurrencyType matches this note
 * tweens it into that slot. When the tween finishes, onReached plays effects, counts the note off
 * BillingManager.currencyLeft, ends the game at zero and destroys the note. Any other drop signals
 * an invalid move and tweens the note back to where it started.
 */
using UnityEngine;

public class CurrencyDragAndDrop : UIDragDropItem
{

    public CurrencyType.Currency currency;
    /// <summary>
    /// Set by moveToPosition and destroyed in onReached once the tween has finished.
    /// </summary>
    TweenPosition tp;
    public bool isPurchsing;
    /// <summary>
    /// World-space position captured in Start, the target of every return tween.
    /// </summary>
    Vector3 startPostion;
    /// <summary>
    /// Added on each drag start and removed after a return or an arrival, so a fresh TweenScale
    /// exists per drag.
    /// </summary>
    TweenScale ts;
    public AudioClip pressSoundClip;
    public AudioClip onReachClip;

    void Start()
    {
        startPostion = transform.position;
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // While purchasing, a release is ignored entirely: no return tween and no base end call.
        if (isPurchsing == true)
        {
            return;
        }

        if (surface != null)
        {
            Debug.Log(surface.name);
            if (surface.tag == "currency")
            {
                if (surface.GetComponent<CurrencyType>().currency == this.currency)
                {
                    BillingManager.instance.hand2.SetActive(false);
                    moveToPosition(surface.transform);
                }
                else{
                    returnToPosition();
                    return;
                }

            }
            else
            {
                returnToPosition();
                return;
            }
        }
        else
        {
            returnToPosition();
            return;
        }
        // Reached only after a matching drop; every failing path returns before this.
        base.OnDragDropEnd();

    }

    public override void OnDragDropStart()
    {
		AudioManager.Instance.PlayAnClip (pressSoundClip);
		ts = this.gameObject.AddComponent<TweenScale>();
		ts.from = this.transform.localScale;
		ts.to = new Vector3(1.2f, 1.2f, 1.2f);
		ts.duration = 0.3f;
		ts.PlayForward();
        base.OnDragDropStart();
    }

    void returnToPosition()
    {
		InvalidMovement.instance.Invalid ();
        tp = this.gameObject.AddComponent<TweenPosition>();
        tp.from = this.transform.position;
        tp.to = startPostion;
        tp.worldSpace = true;
        tp.duration = 0.3f;
        tp.PlayForward();
        // Re-enabling the collider lets the note be dragged again after snapping back.
        this.GetComponent<BoxCollider>().enabled = true;
        // The 0.4 second delay outlasts the 0.3 second tween, so it finishes before removal.
        Destroy(tp, .4f);
        ts.PlayReverse();
        Destroy(ts, .4f);
    }

    void onReached()
    {
        AudioManager.Instance.PlayAnClip(onReachClip);
        // Re-fetches the scale tween from the component rather than relying on the field.
        ts = this.GetComponent<TweenScale>();
        ts.duration = 0.3f;
        ts.PlayReverse();
        GameObject particles1 = NGUITools.AddChild(this.gameObject, BillingManager.instance.particles);
        // Keeps the particle child's x and y but moves it to z -100.
        particles1.transform.localPosition = new Vector3(particles1.transform.localPosition.x, particles1.transform.localPosition.y, -100);
        AudioManager.Instance.PlayAnClip(BillingManager.instance.particlesClip);
        Destroy(ts, .1f);
        Destroy(tp);
        // Each note is counted on arrival, so only the last one to arrive ends billing.
        BillingManager.instance.currencyLeft -= 1;
        if (BillingManager.instance.currencyLeft <= 0)
        {
            BillingManager.instance.endGame();
        }
        Destroy(this.gameObject, 0.1f);
    }

    void moveToPosition(Transform targetLocation)
    {
        tp = this.gameObject.AddComponent<TweenPosition>();
        tp.from = this.transform.position;
        tp.to = targetLocation.position;
        tp.worldSpace = true;
        tp.duration = 0.3f;
        tp.PlayForward();
        // Bound by method name, so renaming onReached silently breaks the arrival callback.
        EventDelegate myen = new EventDelegate(this, "onReached");
        EventDelegate.Add(tp.onFinished, myen);
    }
}
