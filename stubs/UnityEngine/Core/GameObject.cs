// Stand-in for UnityEngine's GameObject and SendMessageOptions (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool bActive = true;
		Transform trans;
		/// <summary>
		/// Any string is accepted as a tag here, and FindGameObjectsWithTag with an undefined tag
		/// gives an empty array, whereas Unity raises an error for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public bool isStatic;

		/// <summary>
		/// The default name here is "GameObject", whereas Unity names such an object "New Game
		/// Object".
		/// </summary>
		public GameObject() : this("GameObject") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = (Transform)AddComponentRaw(typeof(Transform));
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return bActive; } internal set { bActive = value; } }
		// a prefab's template is an asset: never active, not found, no callbacks
		internal bool bAsset;
		public bool activeInHierarchy { get { return bActive && !destroyed && !bAsset && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == bActive) return;
			if (value) { bActive = true; Activate(); }
			else
			{
				bool was = activeInHierarchy;
				bActive = false;
				if (was) Deactivate(); // OnDisable after the flag is cleared, as Unity
			}
		}

		// Awake/OnEnable for everything in the hierarchy that is now active
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c) c.Live(true);
			foreach (Transform ch in trans.children.ToArray())
				ch.gameObject.Activate();
		}
		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
				if (c) c.Live(false);
			foreach (Transform ch in trans.children.ToArray())
				ch.gameObject.Deactivate();
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			if (activeInHierarchy) c.Live(true);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		// by class name, from this assembly
		public Component AddComponent(string className)
		{
			Type t = Resources.FindType(className, typeof(Component));
			if (t != null) return AddComponent(t);
			Debug.LogError("AddComponent: class " + className + " not found");
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), false, false)); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { List<Component> l = Collect(type, true, includeInactive); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, true, includeInactive).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Cast<T>(Collect(typeof(T), true, includeInactive)); }
		static T[] Cast<T>(List<Component> l) { T[] a = new T[l.Count]; for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i]; return a; }
		List<Component> Collect(Type type, bool deep, bool inactive, List<Component> res = null)
		{
			res = res ?? new List<Component>();
			if (deep && !inactive && !activeInHierarchy) return res;
			foreach (Component c in components) if (c && type.IsInstanceOfType(c)) res.Add(c);
			if (deep) foreach (Transform ch in trans.children) ch.gameObject.Collect(type, true, inactive, res);
			return res;
		}

		// not sent to inactive objects, as Unity
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			if (!Message(methodName, value, value != null) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		bool Broadcast(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool got = Message(methodName, value, value != null);
			foreach (Transform ch in trans.children.ToArray()) got |= ch.gameObject.Broadcast(methodName, value);
			return got;
		}
		// calls methodName (0 or 1 parameter) on every component; true if someone has it
		internal bool Message(string methodName, object value, bool hasArg)
		{
			bool got = false;
			foreach (Component c in components.ToArray())
				if (c && EngineLoop.Call(c, methodName, value, hasArg)) got = true;
			return got;
		}

		// global search by name or path, active objects only
		public static GameObject Find(string name)
		{
			// A leading '/' is trimmed and ignored, so "/A/B" also matches an A that has a parent,
			// whereas in Unity a leading '/' restricts the first name to root objects.
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (Object o in all)
			{
				GameObject go = o as GameObject;
				if (go == null || !go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.trans.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> res = new List<GameObject>();
			foreach (Object o in all)
			{
				GameObject go = o as GameObject;
				if (go != null && go.tag == tag && go.activeInHierarchy) res.Add(go);
			}
			return res.ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (activeInHierarchy) Deactivate();
			foreach (Transform ch in trans.children.ToArray()) ch.gameObject.DestroyNow();
			for (int i = components.Count - 1; i >= 0; i--) components[i].DestroyNow();
			if (trans.parent != null) trans.parent.children.Remove(trans);
			base.DestroyNow();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
