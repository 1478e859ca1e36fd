// Stand-in for the Unity engine's own part (not rebuilt): the frame loop, Unity's messages and the
// settings that the engine would take from the device. Only the example host and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();

		public static bool pointerDown;
		public static Vector3 pointer;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static string resourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath");

		// One frame as Unity runs it: Start, Update, coroutines, LateUpdate, OnPostRender, then the Destroys.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Each(false, delegate(Behaviour b)
			{
				b.started = true;
				IEnumerator routine = Invoke(b, Method(b, "Start")) as IEnumerator;
				if (routine != null)
					((MonoBehaviour)b).StartCoroutine(routine);
			});
			Each(true, delegate(Behaviour b) { Invoke(b, Method(b, "Update")); });
			Each(true, delegate(Behaviour b)
			{
				foreach (IEnumerator routine in b.routines.ToArray())
					if (Ready(routine.Current) && !routine.MoveNext())
						b.routines.Remove(routine);
			});
			Each(true, delegate(Behaviour b) { Invoke(b, Method(b, "LateUpdate")); });
			foreach (GameObject go in objects.ToArray())
			{
				Camera camera = go.GetComponent<Camera>();
				if (camera == null || !camera.enabled || !go.activeInHierarchy)
					continue;
				Camera.current = camera;
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour && ((Behaviour)c).enabled)
						Invoke(c, Method(c, "OnPostRender"));
			}
			Flush();
		}

		// Destroys every object, empties PlayerPrefs and sets the time to 0.
		public static void Reset()
		{
			doomed.AddRange(objects);
			Flush();
			PlayerPrefs.ints.Clear();
			Time.time = 0;
		}

		static bool Ready(object wait)
		{
			WaitForSeconds seconds = wait as WaitForSeconds;
			WWW www = wait as WWW;
			return (seconds == null || Time.time >= seconds.until) && (www == null || www.isDone);
		}

		static void Each(bool started, Action<Behaviour> message)
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.enabled && b.awoken && b.started == started && !b.destroyed && go.activeInHierarchy)
						message(b);
				}
		}

		internal static void AwakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Awake(c);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy)
					AwakeAll(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !b.awoken && !b.destroyed && c.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Invoke(b, Method(b, "Awake"));
			}
		}

		static void Flush()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				if (o.destroyed)
					continue;
				o.destroyed = true;
				GameObject go = o as GameObject;
				if (go != null)
				{
					foreach (Transform child in go.transform)
						doomed.Add(child.gameObject);
					doomed.AddRange(go.components);
					go.transform.SetParent(null);
					objects.Remove(go);
					continue;
				}
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				if (c is Behaviour && ((Behaviour)c).awoken)
					Invoke(c, Method(c, "OnDestroy"));
			}
		}

		// A message is found by name, public or private, on the class and its bases.
		internal static MethodInfo Method(Component c, string name)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m;
			}
			return null;
		}

		// As Unity logs an exception thrown by a message, this prints it and goes on.
		internal static object Invoke(Component c, MethodInfo m)
		{
			try
			{
				return m == null ? null : m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return null;
			}
		}
	}
}
