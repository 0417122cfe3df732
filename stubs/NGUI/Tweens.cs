// NGUI replacement: a small working stand-in for NGUI's tweens and event delegates.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Plays while enabled; on arrival it disables itself and runs onFinished, going forward or back.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	float mDirection = 1f;

	public void PlayForward() { mDirection = 1f; enabled = true; }
	public void PlayReverse() { mDirection = -1f; enabled = true; }

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor);
	}

	void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + mDirection * Time.deltaTime / duration);
		Sample(mFactor);
		if (mFactor != (mDirection > 0 ? 1f : 0f)) return;
		enabled = false;
		foreach (EventDelegate del in onFinished.ToArray()) del.Execute();
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;

	protected override void Sample(float factor)
	{
		Vector3 value = from + (to - from) * factor;
		if (worldSpace) transform.position = value;
		else transform.localPosition = value;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}

/// <summary>Runs a method by name, private too, while its target lives.</summary>
public class EventDelegate
{
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public void Execute() { if (mTarget != null) Engine.Call(mTarget, mMethodName, null); }

	/// <summary>Leaves out a delegate that the list holds already.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		foreach (EventDelegate d in list)
			if (d.mTarget == del.mTarget && d.mMethodName == del.mMethodName) return;
		list.Add(del);
	}
}
