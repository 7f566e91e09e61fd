/*
 * Star in the rating row. Pressing one broadcasts its positive flag and x position to every
 * subscriber. Each enabled star then lights to full alpha if it lies at or left of the pressed
 * star, and dims to 100/255 otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RateMePlugin
{
    [RequireComponent(typeof(Image))]
    public class StarScript : MonoBehaviour, IPointerDownHandler
    {
        public bool positive = false;

        private Image img;

        public delegate void Callback(bool positive, float x);
        public static event Callback OnStarClicked;

        public void Awake()
        {
            img = GetComponent<Image>();
        }

        public void OnDisable()
        {
            OnStarClicked -= CheckIfActive;
        }

        public void OnEnable()
        {
            SetActive(false);
            OnStarClicked += CheckIfActive;
        }

        private void CheckIfActive(bool positive, float x)
        {
            // Example: stars at x 0, 1 and 2 with a press at x 1 light the first two and dim the
            // third.
            SetActive( x>= transform.position.x );
        }

        private void SetActive( bool active )
        {
            var col = img.color;
            col.a = active ? 1f : 100f/255f;
            img.color = col;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (OnStarClicked != null) OnStarClicked(positive, transform.position.x);
        }
    }
}
