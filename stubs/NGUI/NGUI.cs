// Stand-in for the NGUI interface plug-in (not rebuilt): the widgets that the game's scripts call,
// laid out and tweened without drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

// At its next LateUpdate after repositionNow, lays its active children out in one column in name order.
public class UITable : MonoBehaviour
{
	public bool repositionNow;

	void LateUpdate()
	{
		if (!repositionNow)
			return;
		repositionNow = false;
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf)
				children.Add(child);
		children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(0, -100 * i, 0);
	}
}

// Play runs the factor to 1 (forward) or 0 over duration seconds, then disables the tween.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float factor;
	bool forward = true;

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	void Update()
	{
		factor = Math.Clamp(factor + (forward ? Time.deltaTime : -Time.deltaTime) / duration, 0, 1);
		Sample(factor);
		if (factor == (forward ? 1 : 0))
			enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1, alpha;

	protected override void Sample(float factor) { alpha = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

// Moves localPosition toward target each Update and disables itself when there.
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10;

	void Update()
	{
		Vector3 left = target - transform.localPosition;
		if (Mathf.Abs(left.x) + Mathf.Abs(left.y) + Mathf.Abs(left.z) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
		else
			transform.localPosition = transform.localPosition + left * Math.Min(1, strength * Time.deltaTime);
	}
}
