// Stand-in for the Unity engine: the event system's handler interfaces, pointer data and UIBehaviour
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class BaseEventData { }

	// No pointer exists here: a caller that raises a handler fills in what it needs.
	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public GameObject pointerDrag;
	}

	public abstract class UIBehaviour : MonoBehaviour { }
}
