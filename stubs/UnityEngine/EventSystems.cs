// Stand-in for the Unity engine (UnityEngine.EventSystems): event data, EventSystem and the handler interfaces; no raycasting or selection.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	/// <summary>current is set by the host (null until then).</summary>
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
