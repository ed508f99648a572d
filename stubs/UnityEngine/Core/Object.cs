// Stand-in for UnityEngine's Object, with Destroy and Instantiate (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// every live object, in creation order
		internal static readonly List<Object> all = new List<Object>();
		internal bool destroyed;
		string strName = "";

		public Object() { all.Add(this); }

		public virtual string name { get { return strName; } set { strName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o) || (o is Object && ((Object)o).destroyed && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static bool operator ==(Object a, Object b)
		{
			bool na = ReferenceEquals(a, null) || a.destroyed, nb = ReferenceEquals(b, null) || b.destroyed;
			return na || nb ? na && nb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// destroyed at the end of the frame, or after t seconds
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) EngineLoop.ScheduleDestroy(obj, t);
		}
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; all.Remove(this); }


		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		// only objects on active GameObjects, as Unity
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> res = new List<Object>();
			foreach (Object o in all)
			{
				if (o.destroyed || !type.IsInstanceOfType(o)) continue;
				GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
				// a component made with new is on no object, and Unity never finds it
				if (go == null ? !(o is Component) : go.activeInHierarchy) res.Add(o);
			}
			return res.ToArray();
		}

		public static Object Instantiate(Object original) { return Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, true, position, rotation); }

		// copies the whole GameObject; returns the copy of original (GameObject or Component)
		static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component))
			{
				// Other objects get a shallow copy, so their arrays, lists and [Serializable]
				// instances are shared with the original, whereas Unity copies them through its
				// serializer and they come out separate.
				Object o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				all.Add(o);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			Transform t = copy.transform;
			t.localPosition = place ? position : src.transform.position;
			t.localRotation = place ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is Component) RemapFields((Component)kv.Value, map);
			copy.Activate();
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.isStatic = src.isStatic; go.activeSelf = src.activeSelf;
			map[src] = go;
			foreach (Component c in src.components)
			{
				Component cc = c is Transform ? go.transform : go.AddComponentRaw(c.GetType());
				if (c is Transform) go.transform.CopyLocal((Transform)c); else CopyFields(c, cc);
				map[c] = cc;
			}
			foreach (Transform ch in src.transform.children)
				CopyTree(ch.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		// the serialized fields of the component's own classes (not the engine's bookkeeping)
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}

		// as Unity's serializer: public, not readonly or [NonSerialized], of a serializable type
		internal static bool IsSerialized(FieldInfo f)
		{
			// Unity also serializes non-public fields marked [SerializeField], but this check
			// takes only public fields, so Instantiate here neither copies nor remaps such fields.
			return f.IsPublic && !f.IsInitOnly && !f.IsNotSerialized && IsSerializable(f.FieldType);
		}
		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" && t.IsValueType
				|| !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Object).Assembly;
		}

		static void CopyFields(Component from, Component to)
		{
			if (from is Behaviour) ((Behaviour)to).bEnabled = ((Behaviour)from).bEnabled;
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from)));
		}

		// arrays, lists and [Serializable] classes are copied, as Unity's serializer does
		static bool IsList(object v) { return v is Array || v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsData(object v) { return v != null && !(v is Object) && !(v is string) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && v.GetType().Assembly == typeof(Object).Assembly; }
		/// <summary>
		/// A null field of a [Serializable] class stays null in the copy here, whereas Unity's
		/// serializer never keeps null for such classes and gives the copy a new instance.
		/// </summary>
		static object CloneValue(object v)
		{
			if (v is Array) v = ((Array)v).Clone();
			else if (IsList(v)) v = Activator.CreateInstance(v.GetType(), v);
			else if (IsData(v))
			{
				object n = Activator.CreateInstance(v.GetType(), true);
				foreach (FieldInfo f in DataFields(v)) f.SetValue(n, CloneValue(f.GetValue(v)));
				return n;
			}
			if (IsList(v))
			{
				IList l = (IList)v;
				for (int i = 0; i < l.Count; i++) if (IsData(l[i])) l[i] = CloneValue(l[i]);
			}
			return v;
		}
		static FieldInfo[] DataFields(object v) { return Array.FindAll(v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public), IsSerialized); }

		// references into the original hierarchy point into the copy
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(c, Remap(f.GetValue(c), map));
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o;
			if (v is Object) return map.TryGetValue((Object)v, out o) ? o : v;
			if (IsList(v))
			{
				IList l = (IList)v;
				for (int i = 0; i < l.Count; i++) if (l[i] is Object || IsData(l[i])) l[i] = Remap(l[i], map);
			}
			else if (IsData(v))
				foreach (FieldInfo f in DataFields(v)) f.SetValue(v, Remap(f.GetValue(v), map));
			return v;
		}
	}
}
