// Stand-in for the engine (the host, not rebuilt): the drag interfaces and pointer data the UI
// event system hands to scripts.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class PointerEventData
	{
		public GameObject pointerDrag;
		public GameObject pointerEnter;
		public Vector2 position;
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

	public interface IDragHandler { void OnDrag(PointerEventData eventData); }

	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
