/*
 * Drag-and-drop handling for a packet on the purchase counter. A press plays a sound and scales
 * the packet up. A drop on a surface tagged "PurchaseTrolly" leaves it where it fell; any other
 * drop signals an invalid move and tweens it back to a fixed local spot. moveToPosition removes an
 * entry from BillingManager.packetsList, reorders sprite depths and tweens to a target, and
 * onReached then plays particles. ScnnerLight sets isPurchsing and disables this script.
 */
using UnityEngine;

public class PurchaseDragScript : UIDragDropItem
{

    public string Price;
    TweenPosition tp;
    public bool isPurchsing;
    TweenScale ts;
    public AudioClip pressSoundClip;

    void Start()
    {

    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (isPurchsing == true)
        {
            return;
        }

        if (surface != null)
        {
            Debug.Log(surface.name);
            if (surface.tag == "PurchaseTrolly")
            {
			} else {
				returnToPosition();
			}
		} else {
			returnToPosition();

		}
		// Unlike the currency note, the base end call runs on every non-purchasing release,
		// whether it succeeds or fails.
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
        tp.from = this.transform.localPosition;
        // The return target is a fixed local coordinate, so from uses localPosition and worldSpace
        // is false.
        tp.to = new Vector3(-379, 23.9f, 0f);
        tp.worldSpace = false;
        tp.duration = 0.3f;
        tp.PlayForward();
        this.GetComponent<BoxCollider>().enabled = true;
        Destroy(tp, .4f);
        ts.PlayReverse();
        Destroy(ts, .4f);
    }

    void onReached()
    {
        ts = this.GetComponent<TweenScale>();
        ts.duration = 0.3f;
        ts.PlayReverse();
        GameObject particles1 = NGUITools.AddChild(this.gameObject, BillingManager.instance.particles);
        particles1.transform.localPosition = new Vector3(particles1.transform.localPosition.x, particles1.transform.localPosition.y, -100);
        AudioManager.Instance.PlayAnClip(BillingManager.instance.particlesClip);
        Destroy(ts, .4f);
        Destroy(tp);
    }

    void moveToPosition(Transform targetLocation)
    {
        // Always removes the last entry, whichever packet this is; with an empty list the index is
        // -1 and RemoveAt throws.
        BillingManager.instance.packetsList.RemoveAt(BillingManager.instance.packetsList.Count - 1);
        BillingManager.instance.packetsList.TrimExcess();
        // Depth -2 on the packet and -1 on its first child keeps the child drawn above the packet.
        this.GetComponent<UISprite>().depth = -2;
        this.transform.GetChild(0).GetComponent<UISprite>().depth = -1;

        tp = this.gameObject.AddComponent<TweenPosition>();
        tp.from = this.transform.position;
        tp.to = targetLocation.position;
        tp.worldSpace = true;
        tp.duration = 0.3f;
        tp.PlayForward();
        EventDelegate myen = new EventDelegate(this, "onReached");
        EventDelegate.Add(tp.onFinished, myen);
    }
}
