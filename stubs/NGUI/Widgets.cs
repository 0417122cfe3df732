// NGUI replacement: a small working stand-in for the NGUI widgets and tools the scripts call. Nothing
// is drawn; a sprite keeps its name and whether it is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public int height = 100;

	/// <summary>Fits the BoxCollider to the widget's size.</summary>
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		box.size = new Vector3(width, height, 0f);
		box.center = Vector3.zero;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	float mFill = 1f;

	/// <summary>Kept within 0..1.</summary>
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }

	/// <summary>No renderer here: nothing to do.</summary>
	public void MakePixelPerfect() { }
}

/// <summary>Lays its active children out in a row.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.children)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
	}
}

public class UITable : MonoBehaviour { public bool repositionNow; }

public class UIRoot : MonoBehaviour { }

/// <summary>The scenes leave root null: dragged items stay under their own parent.</summary>
public class UIDragDropRoot : MonoBehaviour { public static Transform root; }

public class SpringPosition : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour { public Color defaultColor; }

public class UIButton : UIButtonColor { public bool isEnabled = true; }

public class UIDragScrollView : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>A copy of prefab under parent at local zero, scale one.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Engine.Copy(prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.SetParent(null);
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T found = trans.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>Nothing to redraw here.</summary>
	public static void MarkParentAsChanged(GameObject go) { }
}
