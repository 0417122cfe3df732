/*
 * Drag source for the cup, built like the cone version. A drag spawns a clonePrefab copy that
 * takes over the touch. A drop on a surface tagged "iceCreamStand" hides hand2 and leaves the
 * decision to IceCreamManager.OnCupClick.
 */
using UnityEngine;


	public class CupDragAndDrop : UIDragDropItem {
		
		public GameObject clonePrefab;
		
		void Start () {
			
		}
		
		void Update () {
			
		}
		
		public override void  StartDragging ()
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
					
					// clonePrefab must carry CupDragAndDrop; otherwise this lookup returns null
					// and the next line throws.
					CupDragAndDrop item = clone.GetComponent<CupDragAndDrop> ();
					item.mTouch = mTouch;
					item.mPressed = true;
					item.mDragging = true;
					item.Start ();
					item.OnClone (gameObject);
					
					item.OnDragDropStart ();
					
					if (UICamera.currentTouch == null)
						UICamera.currentTouch = mTouch;
					
					// The original drops its touch and is told it is no longer pressed or hovered,
					// which leaves the clone as the only dragged object.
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
		/// Every outcome destroys the dragged copy; only the stand is a valid target.
		/// </summary>
		protected override void OnDragDropRelease (GameObject surface)
		{
			if (surface != null) {
				
				if (surface.tag == "iceCreamStand") {
				IceCreamManager.Instance.hand2.SetActive(false);
					IceCreamManager.Instance.OnCupClick ();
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
