// Stand-in for the Unity engine (a plain replacement, not Unity): the frame loop, the messages Unity
// sends to scripts, coroutines, invokes, trigger contacts and level loads. Engine is the host-facing
// part: the host runs frames, registers the scene builder and finds the loaded objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public string invoke; public double at; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double now;
		internal static int frameCount, suspend;
		internal static string levelToLoad;

		/// <summary>Builds the named scene's objects; registered by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Set by Application.Quit: the host stops.</summary>
		public static bool Quitted { get; internal set; }

		/// <summary>The loaded objects.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		/// <summary>Forgets every object and all state, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); destroys.Clear(); routines.Clear(); contacts.Clear();
			now = 0; frameCount = 0; suspend = 0; levelToLoad = null; Quitted = false;
			AudioListener.volume = 1; Input.Reset(); PlayerPrefs.DeleteAll();
		}

		/// <summary>Builds a scene now: the objects wake once all of them exist.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			Console.WriteLine("scene " + name);
			suspend++;
			try { if (SceneBuilder != null) SceneBuilder(name); }
			finally { suspend--; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Quitted; i++) Frame();
		}

		/// <summary>One frame of 1/30 s.</summary>
		public static void Frame()
		{
			frameCount++;
			now = frameCount * (double)Time.deltaTime;
			Input.NextFrame();
			MonoBehaviour[] live = StartPending();
			foreach (MonoBehaviour mb in live)
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (r.frame < frameCount && now >= r.at - 1e-6) Step(r);
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Animation a in go.components.OfType<Animation>().ToArray()) a.Step(Time.deltaTime);
			Touch();
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (now >= d.Value - 1e-6) { destroys.Remove(d); DestroyNow(d.Key); }
			if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; LoadScene(level); }
		}

		/// <summary>Runs Start on the scripts that have woken and not started, as Unity does before a frame's input; returns the live scripts.</summary>
		public static MonoBehaviour[] StartPending()
		{
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (mb.awoken && !mb.started && mb.onEnabled) { mb.started = true; Call(mb, "Start", null); }
			return live;
		}

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		}

		/// <summary>Awake when first active, then OnEnable or OnDisable as the object and script are on or off.</summary>
		internal static void Refresh(GameObject go)
		{
			if (suspend > 0 || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
				bool on = active && mb.awoken && mb.enabled && !mb.destroyed;
				if (on != mb.onEnabled) { mb.onEnabled = on; Call(mb, on ? "OnEnable" : "OnDisable", null); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		/// <summary>Runs the most derived method of that name, private too; false where there is none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Print(e.InnerException); }
			catch (ArgumentException e) { Print(e); }
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		internal static void Print(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string invoke, float delay)
		{
			Routine r = new Routine { owner = owner, body = body, invoke = invoke, at = now + delay, frame = frameCount };
			routines.Add(r);
			if (body != null) Step(r);
		}

		/// <summary>yield null waits a frame, WaitForSeconds game time; both end with their object.</summary>
		static void Step(Routine r)
		{
			if (r.owner == null || (r.body != null && !r.owner.gameObject.activeInHierarchy)) { routines.Remove(r); return; }
			if (r.body == null) { routines.Remove(r); Call(r.owner, r.invoke, null); return; }
			try
			{
				if (!r.body.MoveNext()) { routines.Remove(r); return; }
			}
			catch (Exception e) { routines.Remove(r); Print(e); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.at = now + (wait == null ? 0 : wait.seconds);
		}

		/// <summary>Both objects get OnTriggerEnter when enabled box colliders of active objects start to overlap.</summary>
		static void Touch()
		{
			BoxCollider[] boxes = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
				.OfType<BoxCollider>().Where(b => b.enabled).ToArray();
			HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
						touching.Add(Tuple.Create(boxes[i], boxes[j]));
			foreach (Tuple<BoxCollider, BoxCollider> pair in touching)
				if (!contacts.Contains(pair))
				{
					pair.Item1.gameObject.Send("OnTriggerEnter", pair.Item2, false);
					pair.Item2.gameObject.Send("OnTriggerEnter", pair.Item1, false);
				}
			contacts = touching;
		}

		/// <summary>OnDisable and OnDestroy; a GameObject goes with its children and components.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.SetParent(null);
				objects.Remove(go);
			}
			MonoBehaviour mb = obj as MonoBehaviour;
			if (mb != null && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
			if (mb != null && mb.awoken) Call(mb, "OnDestroy", null);
			Component comp = obj as Component;
			if (comp != null && go == null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
			obj.destroyed = true;
		}

		/// <summary>Copies a GameObject and its children with their components under parent; the copy wakes once all of it exists.</summary>
		internal static GameObject Copy(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			suspend++;
			GameObject copy = CopyTree(original, map);
			suspend--;
			foreach (Object o in map.Values.ToArray())
				if (o is Component && !(o is Transform)) Remap(o, map);
			copy.name = original.name + "(Clone)";
			copy.transform.SetParent(parent);
			Refresh(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.Clone();
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) mb.awoken = mb.started = mb.onEnabled = false;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		/// <summary>References inside the copied tree point at the copies; lists and arrays are new.</summary>
		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					Object o = value as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped)) f.SetValue(copy, mapped);
					else if (value is Array)
					{
						Array a = (Array)((Array)value).Clone();
						for (int i = 0; i < a.Length; i++) a.SetValue(MapItem(a.GetValue(i), map), i);
						f.SetValue(copy, a);
					}
					else if (value is IList && value.GetType().IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value) list.Add(MapItem(item, map));
						f.SetValue(copy, list);
					}
				}
		}

		static object MapItem(object item, Dictionary<Object, Object> map)
		{
			Object o = item as Object;
			Object mapped;
			return o != null && map.TryGetValue(o, out mapped) ? mapped : item;
		}
	}
}
