// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, Coroutine, HideInInspector and AddComponentMenu (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;
		internal bool bAwoken, bLive, bStarted;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// An undefined tag simply compares unequal here, while Unity reports an error for a tag
		/// that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }
		internal virtual bool isOn { get { return true; } }

		// the object became active (Awake, OnEnable) or inactive (OnDisable)
		internal virtual void Live(bool on)
		{
			if (on)
			{
				if (!bAwoken) { bAwoken = true; EngineLoop.Register(this); EngineLoop.Call(this, "Awake"); }
				if (isOn && !bLive && go.activeInHierarchy && !destroyed) { bLive = true; EngineLoop.Call(this, "OnEnable"); }
			}
			else if (bLive) { bLive = false; EngineLoop.Call(this, "OnDisable"); }
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			Live(false);
			if (bAwoken) EngineLoop.Call(this, "OnDestroy");
			if (go != null) go.components.Remove(this); // none for a component made with new, as CensorWorldFilter is
			base.DestroyNow();
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool bEnabled = true;
		internal override bool isOn { get { return bEnabled; } }
		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if (bEnabled == value) return;
				bEnabled = value;
				if (!bAwoken || destroyed) return;
				if (value) Live(true);
				else if (bLive) { bLive = false; EngineLoop.Call(this, "OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// going inactive or destroyed stops the coroutines
		internal override void Live(bool on)
		{
			base.Live(on);
			if (!on) StopAllCoroutines();
		}
		internal override void DestroyNow()
		{
			if (destroyed) return;
			base.DestroyNow();
			StopAllCoroutines();
			CancelInvoke();
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object r = EngineLoop.Invoke(this, methodName, value, value != null);
			return r is IEnumerator ? EngineLoop.StartCoroutine(this, (IEnumerator)r, methodName) : null;
		}
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.strName == methodName); }
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// a running coroutine: a stack of enumerators (nested IEnumerator yields)
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string strName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool bDone;
		internal int iWait; // 0 next frame, 1 seconds, 2 end of frame, 3 other coroutine
		internal float fUntil;
		internal int iFrame;
		internal Coroutine waitFor;
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
