// Stand-in for the engine (the host, not rebuilt): the UI components the scripts use. Graphics
// build a plain quad from their RectTransform so vertex effects can recolour it; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		/// <summary>The graphic's quad (bottom-left, top-left, top-right, bottom-right) after every vertex effect on its object.</summary>
		public List<UIVertex> GetVertices()
		{
			RectTransform rt = transform as RectTransform;
			Vector2 min = rt is null ? new Vector2(-50, -50) : rt.offsetMin, max = rt is null ? new Vector2(50, 50) : rt.offsetMax;
			var list = new List<UIVertex>();
			foreach (Vector2 p in new[] { min, new Vector2(min.x, max.y), max, new Vector2(max.x, min.y) })
				list.Add(new UIVertex { position = p, color = color });
			foreach (BaseVertexEffect effect in GetComponents<BaseVertexEffect>()) effect.ModifyVertices(list);
			return list;
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		/// <summary>The selectable that last took focus.</summary>
		public static Selectable current { get; private set; }

		public Image image { get { return GetComponent<Image>(); } }

		public void Select() { current = this; }
	}

	public class Button : Selectable
	{
		/// <summary>Click listeners; a (script, method) pair is kept as the level keeps it, so
		/// Instantiate points a copied button at the copied script.</summary>
		public sealed class ButtonClickedEvent
		{
			internal readonly List<Action> listeners = new List<Action>();
			internal readonly List<KeyValuePair<MonoBehaviour, string>> persistent = new List<KeyValuePair<MonoBehaviour, string>>();

			public void AddListener(Action call) { listeners.Add(call); }

			public void AddListener(MonoBehaviour target, string method) { persistent.Add(new KeyValuePair<MonoBehaviour, string>(target, method)); }

			public void Invoke()
			{
				foreach (var call in persistent.ToArray()) if (call.Key) call.Key.Call(call.Value);
				foreach (Action call in listeners.ToArray()) call();
			}
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public sealed class SubmitEvent
		{
			readonly List<Action<string>> listeners = new List<Action<string>>();

			public void AddListener(Action<string> call) { listeners.Add(call); }

			public void Invoke(string text) { foreach (Action<string> call in listeners.ToArray()) call(text); }
		}

		public string text = string.Empty;
		public SubmitEvent onEndEdit = new SubmitEvent();
	}

	public class Scrollbar : Selectable
	{
		float valueField;

		public float value { get { return valueField; } set { valueField = Mathf.Clamp01(value); } }
	}

	public class VerticalLayoutGroup : UIBehaviour
	{
		public float spacing;
	}

	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}
