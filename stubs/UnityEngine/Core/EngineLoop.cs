// Stand-in for Unity's player loop: the host (start/, tests) runs the frames (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;
		static readonly List<Component> listComp = new List<Component>();
		static readonly List<Coroutine> listCo = new List<Coroutine>();
		static readonly List<InvokeData> listInvoke = new List<InvokeData>();
		static readonly List<KeyValuePair<Object, float>> listDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> dictMethod = new Dictionary<(Type, string, Type), MethodInfo>();
		static float fFixedTime; // game time not yet stepped by FixedUpdate and physics

		class InvokeData { public MonoBehaviour owner; public string strName; public float fTime, fRate; }

		// one frame: Start, FixedUpdate and physics (0 or more fixed steps of game time), Update, coroutines, Invoke, LateUpdate, end of frame, destroys, input
		public static void RunFrame()
		{
			// Each frame counts as exactly 1/60 s however long it really took, unlike Unity, which
			// measures elapsed time; deltaTime is that fixed step scaled by timeScale.
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// realtimeSinceStartup also advances by 1/60 s a frame rather than by the wall clock
			// as in Unity, so real-time timers such as AudioSource's follow the frame count.
			Time.realtimeSinceStartup += FrameTime;
			Time.frameCount++;
			listComp.RemoveAll(c => c.destroyed);
			Component[] arr = listComp.ToArray();
			foreach (Component c in arr)
				if (c.bLive && !c.bStarted && !c.destroyed)
				{
					c.bStarted = true;
					object r = Find(c.GetType(), "Start", null) == null ? null : Invoke(c, "Start", null, false);
					if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, null);
				}
			for (fFixedTime += Time.deltaTime; fFixedTime >= Time.fixedDeltaTime; fFixedTime -= Time.fixedDeltaTime)
			{
				Each(arr, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Each(arr, "Update");
			Animator.Tick(Time.deltaTime);
			Step(0);
			Step(1);
			foreach (InvokeData d in listInvoke.ToArray())
			{
				if (!listInvoke.Contains(d) || Time.time < d.fTime) continue;
				// A repeat rate below 1e-5 s is raised to 1e-5 here, whereas Unity rejects such a
				// rate.
				if (d.fRate < 0) listInvoke.Remove(d); else d.fTime += Math.Max(d.fRate, 1e-5f);
				if (d.owner) Call(d.owner, d.strName);
			}
			Each(arr, "LateUpdate");
			Step(2);
			foreach (KeyValuePair<Object, float> kv in listDestroy.ToArray())
				if (kv.Value <= Time.time) { listDestroy.Remove(kv); if (kv.Key) kv.Key.DestroyNow(); }
			Input.EndFrame();
		}
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }

		// the player quits (Application.Quit, or the host ends): OnApplicationQuit, then PlayerPrefs are saved
		public static void Quit()
		{
			foreach (Component c in listComp.ToArray())
				if (c.bLive && !c.destroyed) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// destroys every object and resets Time (for tests)
		public static void Reset()
		{
			foreach (Object o in Object.all.ToArray())
			{
				GameObject go = o as GameObject;
				if (go && go.transform.parent == null) go.DestroyNow();
			}
			foreach (Object o in Object.all.ToArray()) o.DestroyNow();
			listComp.Clear(); listCo.Clear(); listInvoke.Clear(); listDestroy.Clear();
			Resources.Clear();
			Application.isQuitting = false;
			Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			fFixedTime = 0;
			Time.timeScale = 1;
		}

		static void Each(Component[] arr, string method)
		{
			foreach (Component c in arr)
				if (c.bLive && c.bStarted && !c.destroyed) Call(c, method);
		}

		internal static void Register(Component c) { listComp.Add(c); }
		internal static void ScheduleDestroy(Object o, float t) { listDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		// a MonoBehaviour's method by name: with an argument, one that takes it, else one with no parameters
		static MethodInfo Find(Type type, string name, Type argType)
		{
			var key = (type, name, argType);
			MethodInfo m;
			if (dictMethod.TryGetValue(key, out m)) return m;
			MethodInfo none = null;
			for (Type t = type; typeof(MonoBehaviour).IsAssignableFrom(t) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 0 && none == null) none = mi;
					else if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { m = mi; break; }
				}
			return dictMethod[key] = m ?? none;
		}

		// calls a message by name; returns false if the component has no such method
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			if (Find(c.GetType(), name, hasArg && arg != null ? arg.GetType() : null) == null) return false;
			Invoke(c, name, arg, hasArg);
			return true;
		}
		internal static object Invoke(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(c.GetType(), name, hasArg && arg != null ? arg.GetType() : null);
			if (m == null) { Debug.LogError("Method " + name + " not found on " + c.GetType().Name); return null; }
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		// coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, strName = name };
			if (routine == null) { co.bDone = true; return co; }
			co.stack.Push(routine);
			listCo.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in listCo.ToArray())
				if (co.owner == (object)owner && which(co)) { co.bDone = true; listCo.Remove(co); }
		}

		// resumes the coroutines waiting for the given kind
		static void Step(int wait)
		{
			foreach (Coroutine co in listCo.ToArray())
			{
				if (co.bDone || co.iWait != wait) continue;
				if (co.iWait != 2 && co.iFrame == Time.frameCount) continue; // yielded this frame: next frame
				if (co.iWait == 1 && Time.time < co.fUntil) continue;
				Advance(co);
			}
		}

		static void Advance(Coroutine co)
		{
			while (!co.bDone)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(co); return; }
				if (co.bDone) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = e.Current;
				co.iWait = 0; co.iFrame = Time.frameCount;
				if (y is WaitForSeconds) { co.iWait = 1; co.fUntil = Time.time + ((WaitForSeconds)y).fSeconds; }
				else if (y is WaitForEndOfFrame) co.iWait = 2;
				else if (y is Coroutine) { co.waitFor = (Coroutine)y; if (co.waitFor.bDone) continue; co.iWait = 3; }
				else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				return;
			}
		}

		// a finished coroutine wakes those that wait for it
		static void Finish(Coroutine co)
		{
			co.bDone = true;
			listCo.Remove(co);
			foreach (Coroutine w in listCo.ToArray())
				if (w.iWait == 3 && w.waitFor == co && !w.bDone) Advance(w);
		}

		// Invoke, InvokeRepeating
		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			listInvoke.Add(new InvokeData { owner = owner, strName = name, fTime = Time.time + time, fRate = rate });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			listInvoke.RemoveAll(d => d.owner == (object)owner && (name == null || d.strName == name));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return listInvoke.Exists(d => d.owner == (object)owner && d.strName == name);
		}
	}
}
