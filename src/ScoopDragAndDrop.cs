/*
 * Drag source for ice-cream scoops. A drag spawns a clonePrefab copy that takes over the touch,
 * and the drop decides whether the scoop fits the current order. Every outcome destroys the copy,
 * and mismatches go through IceCreamManager.InvalidMovementMethod.
 */
using UnityEngine;


public class ScoopDragAndDrop : UIDragDropItem {
	
	public GameObject clonePrefab;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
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
				
				// The clone carries its own ScoopDragAndDrop, whose fields are set here so it
				// starts mid-drag without a new press.
				ScoopDragAndDrop item = clone.GetComponent<ScoopDragAndDrop> ();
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
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		if (surface != null) {
			
			if (surface.tag == "scoop") {
			
				// Only surfaces tagged "scoop" count, and the stack top must equal that surface's
				// ButtonHelper text exactly, which is stricter than AddScopp's substring test. The
				// count check comes first because Peek throws on an empty stack. While the cup or
				// cone is still on top, every scoop drop is rejected.
				if(IceCreamManager.Instance.IcecreamStack.Count > 0 && IceCreamManager.Instance.IcecreamStack.Peek() == surface.GetComponent<ButtonHelper>().text){
				IceCreamManager.Instance.hand3.SetActive(false);
					IceCreamManager.Instance.AddScopp (surface.GetComponent<ButtonHelper> ().text);
					NGUITools.Destroy (gameObject);
				}else{
					IceCreamManager.Instance.InvalidMovementMethod();
					NGUITools.Destroy (gameObject);
				}
			} else {
				IceCreamManager.Instance.InvalidMovementMethod();				NGUITools.Destroy (gameObject);
			}
			
		} else {
			IceCreamManager.Instance.InvalidMovementMethod();
			NGUITools.Destroy (gameObject);
			
		}
		
	}
}
