// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the pointer data and handler interfaces the
// game's UI implements, and UIBehaviour. The host "presses" an element by calling its handlers.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		/// <summary>Screen position of the pointer.</summary>
		public Vector2 position;
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour { }
}
