// Stand-in for the engine (the host, not rebuilt): Object with the engine's "fake null", Destroy,
// DontDestroyOnLoad and Instantiate as a deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Marks stand-in bookkeeping fields that Instantiate does not copy.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class RuntimeOnlyAttribute : Attribute { }

	public class Object
	{
		[RuntimeOnly] internal bool destroyed;
		[RuntimeOnly] string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal bool Alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Returns only the name; the engine appends the type name in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Destroys the object at the end of the current frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) Host.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj) Host.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			// The engine can also clone a component or other Object; here anything but a
			// GameObject throws.
			if (source is null) throw new ArgumentException("Only GameObjects can be instantiated here.");
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(source, map, pairs);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			Host.AwakePending();
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfField = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
			foreach (Component component in source.components)
			{
				if (component is Transform || component.destroyed) continue;
				Component clone = (Component)System.Activator.CreateInstance(component.GetType(), true);
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
				pairs.Add(new KeyValuePair<Component, Component>(component, clone));
				if (clone is MonoBehaviour mb) Host.behaviours.Add(mb);
			}
			for (int i = 0; i < source.transform.childCount; i++)
			{
				GameObject child = CloneTree(source.transform.GetChild(i).gameObject, map, pairs);
				child.transform.AttachTo(copy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(Transform)) break;
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(RuntimeOnlyAttribute), false)) continue;
					if (!engineType && !((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			if (from is RectTransform rf) { ((RectTransform)to).offsetMin = rf.offsetMin; ((RectTransform)to).offsetMax = rf.offsetMax; }
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is UI.Button.ButtonClickedEvent e)
			{
				var copy = new UI.Button.ButtonClickedEvent();
				copy.listeners.AddRange(e.listeners);
				foreach (var call in e.persistent) copy.AddListener((MonoBehaviour)CopyValue(call.Key, map), call.Value);
				return copy;
			}
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)System.Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other value, such as an instance of a serializable plain class, stays shared by
			// reference between original and clone, whereas the engine's serialization gives the
			// clone its own copy.
			return value;
		}
	}
}
