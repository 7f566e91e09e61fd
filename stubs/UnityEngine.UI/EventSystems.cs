// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the pointer data and handler interfaces the
// game's UI implements. The host "presses" an element by calling its handlers.
namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}
