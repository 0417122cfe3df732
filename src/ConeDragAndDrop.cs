/*
 * Drag source for the cone. Starting a drag spawns a copy of clonePrefab that takes over the
 * touch. Dropping it on a surface tagged "iceCreamStand" hides hand1 and calls
 * IceCreamManager.OnConeClick, which decides whether the cone fits the order.
 */
using UnityEngine;


public class ConeDragAndDrop : UIDragDropItem {

	public GameObject clonePrefab;

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// With cloneOnDrag the original stays in place, and the touch's pressed, dragged and current
	/// objects move to the clone, so the same finger keeps dragging it.
	/// </summary>
	public override void StartDragging ()
	{	
		if (!interactable)
			return;
		if (!mDragging) {
			if (cloneOnDrag) {
				mPressed = false;
				GameObject clone = NGUITools.AddChild
					(transform.parent.gameObject, clonePrefab);
				
				clone.transform.localPosition = transform.localPosition;
				clone.transform.localRotation = transform.localRotation;
				clone.transform.localScale = transform.localScale;
				UIButtonColor bc = clone.GetComponent<UIButtonColor> ();
				if (bc != null)
					bc.defaultColor = GetComponent<UIButtonColor> ().defaultColor;
				
				if (mTouch != null && mTouch.pressed == gameObject) {
					mTouch.current = clone;
					mTouch.pressed = clone;
					mTouch.dragged = clone;
					mTouch.last = clone;
				}
				
				ConeDragAndDrop item = clone.GetComponent<ConeDragAndDrop> ();
				item.mTouch = mTouch;
				item.mPressed = true;
				item.mDragging = true;
				item.Start ();
				item.OnClone (gameObject);
				
				item.OnDragDropStart ();
				
				if (UICamera.currentTouch == null)
					UICamera.currentTouch = mTouch;
				
				mTouch = null;
				
				UICamera.Notify (gameObject, "OnPress", false);
				UICamera.Notify (gameObject, "OnHover", false);
			} else {
				mDragging = true;
				OnDragDropStart ();
			}
		}
	}

	/// <summary>
	/// The dragged copy is destroyed on every drop; a drop anywhere else, or on nothing, signals an
	/// invalid move.
	/// </summary>
	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null) {

			if (surface.tag == "iceCreamStand") {
				IceCreamManager.Instance.hand1.SetActive(false);
				IceCreamManager.Instance.OnConeClick ();
				NGUITools.Destroy (gameObject);
			} else {
				NGUITools.Destroy (gameObject);
				InvalidMovement.instance.Invalid ();
			}
			
		} else {
			NGUITools.Destroy (gameObject);
			InvalidMovement.instance.Invalid ();
			
		}
	
	}
}
