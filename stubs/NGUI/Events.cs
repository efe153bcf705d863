// Stand-in for NGUI (Tasharen Entertainment): EventDelegate, UIEventTrigger, UIButtonMessage; not NGUI's code.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	[System.Serializable]
	public class Parameter
	{
		public object value;
	}

	public MonoBehaviour target;
	public string methodName;
	MonoBehaviour mReceiver;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public Parameter[] parameters { get { Cache(); return mParameters ?? (mParameters = new Parameter[0]); } }

	MethodInfo Find(System.Type t)
	{
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (mi.Name == methodName) return mi;
		return null;
	}

	// the method on target, else on another script of target's GameObject (a prefab reference picks the first one)
	MethodInfo Cache()
	{
		if (mMethod == null && target != null && !string.IsNullOrEmpty(methodName))
		{
			mReceiver = target;
			mMethod = Find(target.GetType());
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
				if (mMethod == null && (mMethod = Find(mb.GetType())) != null) mReceiver = mb;
			if (mMethod != null && (mParameters == null || mParameters.Length != mMethod.GetParameters().Length))
			{
				mParameters = new Parameter[mMethod.GetParameters().Length];
				for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
			}
		}
		return mMethod;
	}

	public void Execute()
	{
		if (Cache() == null || mReceiver == null) return;
		object[] args = new object[mParameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = mParameters[i].value;
		mMethod.Invoke(mReceiver, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			for (int i = 0; i < list.Count; i++)
				if (list[i] != null) list[i].Execute();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public void OnClick()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// This stub has only click, press and release triggers. NGUI's UIButtonMessage also has hover
	/// and double-click triggers.
	/// </summary>
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	public void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
	public void OnPress(bool isPressed) { if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (!includeChildren) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else foreach (Transform t in target.GetComponentsInChildren<Transform>())
			t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
