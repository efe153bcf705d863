// Stand-in for NGUI (Tasharen Entertainment): UITweener, TweenHeight, LookAtTarget; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;

	public void PlayForward() { enabled = true; }
	public void ResetToBeginning() { mFactor = 0f; OnUpdate(0f); }

	// plays forward once on the game clock; at the end it turns itself off and runs onFinished
	protected void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
		OnUpdate(mFactor);
		if (mFactor < 1f) return;
		enabled = false;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = null; }
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenHeight : UITweener
{
	public int from = 100;
	public int to = 100;

	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.height = Mathf.RoundToInt(from + (to - from) * factor);
	}
}

public class LookAtTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 dir = target.position - transform.position;
		if (dir.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(dir);
	}
}
