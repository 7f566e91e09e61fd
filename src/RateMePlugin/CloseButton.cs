/*
 * Raises the static OnClose event whenever this UI element is clicked; with no subscribers the
 * click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RateMePlugin
{
    public class CloseButton : MonoBehaviour, IPointerClickHandler
    {
        public delegate void Callback();
        public static event Callback OnClose;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnClose != null)
                OnClose();
        }
    }
}
