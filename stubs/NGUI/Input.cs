// NGUI replacement: a small working stand-in for NGUI's touch handling (UICamera) and its drag and
// drop item, as far as the scripts use them. The host gives the touches.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current, pressed, dragged, last;
	}

	public static MouseOrTouch currentTouch;
	public static GameObject hoveredObject;
	public static Camera mainCamera = new Camera();

	/// <summary>A SendMessage that needs no receiver.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.Send(funcName, obj, false);
	}
}

public class UIDragDropItem : MonoBehaviour
{
	public bool interactable = true;
	public bool cloneOnDrag;
	public static List<UIDragDropItem> draggedItems = new List<UIDragDropItem>();

	protected Transform mTrans, mParent;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected UIButton mButton;
	protected Collider mCollider;
	protected Collider2D mCollider2D;
	protected UIDragScrollView mDragScrollView;
	protected UICamera.MouseOrTouch mTouch;
	protected bool mPressed, mDragging;

	protected virtual void Awake()
	{
		mTrans = transform;
		mButton = GetComponent<UIButton>();
		mCollider = GetComponent<Collider>();
		mCollider2D = GetComponent<Collider2D>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	void OnPress(bool isPressed)
	{
		if (!interactable) return;
		mPressed = isPressed;
		if (isPressed) mTouch = UICamera.currentTouch;
	}

	void OnDragStart()
	{
		if (interactable && enabled && mPressed && mTouch == UICamera.currentTouch) StartDragging();
	}

	void OnDrag(Vector2 delta)
	{
		if (interactable && enabled && mDragging && mTouch == UICamera.currentTouch) OnDragDropMove(delta);
	}

	void OnDragEnd()
	{
		if (interactable && enabled && mTouch == UICamera.currentTouch) StopDragging(UICamera.hoveredObject);
	}

	/// <summary>
	/// cloneOnDrag is ignored here: the item itself is always dragged, whereas NGUI drags a copy
	/// when it is set.
	/// </summary>
	public virtual void StartDragging()
	{
		if (!interactable || mDragging) return;
		mDragging = true;
		OnDragDropStart();
	}

	/// <summary>Takes the item off its collider, grid and table while it is dragged.</summary>
	public virtual void OnDragDropStart()
	{
		if (!draggedItems.Contains(this)) draggedItems.Add(this);
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;
		else if (mCollider2D != null) mCollider2D.enabled = false;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
	}

	/// <summary>Moves the item by delta, in world units.</summary>
	protected virtual void OnDragDropMove(Vector2 delta) { mTrans.position += (Vector3)delta; }

	public virtual void StopDragging(GameObject go)
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(go);
	}

	/// <summary>
	/// This release only re-enables mCollider; NGUI's also restores the button and drag scroll view
	/// and reparents the item to the drop container or its old parent.
	/// </summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mCollider != null) mCollider.enabled = true;
		OnDragDropEnd();
	}

	protected virtual void OnDragDropEnd() { draggedItems.Remove(this); }

	protected virtual void OnClone(GameObject original) { }
}
