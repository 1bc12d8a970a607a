// Stand-in for the engine (the host, not rebuilt): GameObject, Component and Behaviour, with
// component lookups, activation and Find by name or trailing path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[RuntimeOnly] internal readonly List<Component> components = new List<Component>();
		[RuntimeOnly] internal bool activeSelfField = true;
		[RuntimeOnly] internal bool dontDestroyOnLoad;
		[RuntimeOnly] internal bool prefab;
		[RuntimeOnly] Transform transformField;

		/// <summary>
		/// Any string is accepted here, while Unity rejects a tag that is not defined in its tag
		/// list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components.Contains(typeof(RectTransform));
			transformField = rect ? new RectTransform() : new Transform();
			transformField.gameObject = this;
			this.components.Add(transformField);
			Host.objects.Add(this);
			foreach (Type type in components)
				if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
		}

		public Transform transform { get { return transformField; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transformField.parent is null || transformField.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>True for objects kept outside every scene (prefabs) and their children.</summary>
		internal bool IsPrefab { get { return transformField.root.gameObject.prefab; } }

		internal bool InScene { get { return !destroyed && !IsPrefab; } }

		public void SetActive(bool value)
		{
			activeSelfField = value;
			if (value) Host.AwakePending();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)System.Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			// As the engine's serializer does, null public lists, arrays and strings start empty.
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(component) != null) continue;
					if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, System.Activator.CreateInstance(f.FieldType));
					else if (f.FieldType == typeof(string)) f.SetValue(component, string.Empty);
				}
			}
			if (component is MonoBehaviour mb)
			{
				Host.behaviours.Add(mb);
				Host.AwakePending();
			}
			return component;
		}

		IEnumerable<Component> Live { get { return components.Where(c => !c.destroyed); } }

		public T GetComponent<T>() { return Live.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return Live.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return Live.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			CollectChildren(this, found, includeInactive);
			return found.ToArray();
		}

		static void CollectChildren<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.GetComponents<T>());
			for (int i = 0; i < go.transform.childCount; i++) CollectChildren(go.transform.GetChild(i).gameObject, found, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			// Unlike Unity, which by default skips inactive objects, this walk checks every
			// ancestor whether it is active or not.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T[] GetComponentsInParent<T>()
		{
			var found = new List<T>();
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}

		/// <summary>Finds an active scene object by name, or by a trailing path such as "A/B/C".</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform.parent;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--, t = t?.parent)
					match = t != null && t.name == parts[i];
				if (match && (!path.StartsWith("/") || t == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[RuntimeOnly] internal GameObject gameObjectField;

		public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }

		public Transform transform { get { return gameObjectField.transform; } }

		public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

		public override string name { get { return gameObjectField.name; } set { gameObjectField.name = value; } }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }

		public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }

		/// <summary>
		/// Unlike Unity, this stub has no includeInactive overload here, so inactive children are
		/// always skipped.
		/// </summary>
		public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }

		public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>() { return gameObjectField.GetComponentsInParent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}
}
