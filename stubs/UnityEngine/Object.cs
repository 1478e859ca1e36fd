// Stand-in for the Unity engine (not rebuilt): objects, components and the scene hierarchy,
// with only the members that the game's scripts call, behaving as Unity 4 does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object reads as false.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned in this stub, and a component throws here. Unity
			// clones the component's whole object and returns the copied component.
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ((GameObject)original).Clone(position, rotation);
		}

		// The object goes at the end of the frame, as in Unity.
		public static void Destroy(Object obj) { Host.doomed.Add(obj); }

		/// <summary>
		/// Gives the bare name, whereas Unity adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(false); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
		internal readonly List<IEnumerator> routines = new List<IEnumerator>();
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Console.WriteLine(message); }

		// Runs the routine to its first yield now; the host resumes it once a frame after Update.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add(routine);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			ownTransform = new Transform();
			Attach(ownTransform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas Unity also reads a name with slashes as a path
			// through the hierarchy.
			foreach (GameObject go in Host.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy)
				Host.Awake(c);
			return c;
		}

		// Unity's serializer gives public strings and arrays empty values rather than null.
		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : "");
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T)
					found.Add((T)c);
			foreach (Transform child in transform)
				child.gameObject.Collect(found, includeInactive);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Host.AwakeAll(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c is Behaviour ? Host.Method(c, methodName) : null;
				if (m != null)
				{
					received = true;
					Host.Invoke(c, m);
				}
			}
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		// Copies the hierarchy; references into it point at the copies, those outside it stay.
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = Copy(copies, null);
			clone.name = name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Only public fields that are not readonly are carried over, whereas Unity also copies
			// private fields marked for serialization.
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsInitOnly)
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), copies));
			if (clone.activeInHierarchy)
				Host.AwakeAll(clone);
			return clone;
		}

		GameObject Copy(Dictionary<Object, Object> copies, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.activeSelf = activeSelf;
			go.transform.SetParent(parent);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			copies[this] = go;
			copies[transform] = go.transform;
			foreach (Component c in components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(copy);
					copies[c] = copy;
				}
			foreach (Transform child in transform)
				child.gameObject.Copy(copies, go.transform);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object copy;
			if (value is Object && copies.TryGetValue((Object)value, out copy))
				return copy;
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++)
				array.SetValue(Remap(array.GetValue(i), copies), i);
			return array;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>
		/// Relinks without touching the local values, so the world position changes. Unity's parent
		/// setter keeps the world position, rotation and scale.
		/// </summary>
		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			// The parent's scale is left out here, unlike Unity, where a scaled parent also scales
			// the child's offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Transform Find(string name)
		{
			// Only a direct child's exact name matches, whereas Unity also follows paths such as
			// "a/b".
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
