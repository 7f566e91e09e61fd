// Stand-in for Unity's UI components (UnityEngine.UI): graphics keep their state, and the controls raise
// their events as Unity's do when the host clicks them or sets their values.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;

		/// <summary>Setting a new value raises onValueChanged.</summary>
		public bool isOn
		{
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(on); }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) isOn = !isOn;
		}
	}

	public class Slider : Selectable
	{
		public float maxValue = 1f;
		float v;

		/// <summary>Clamped to [0, maxValue].</summary>
		public float value { get => v; set => v = Mathf.Clamp(value, 0, maxValue); }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		/// <summary>0 at the bottom of the content, 1 at the top.</summary>
		public float verticalNormalizedPosition = 1f;
	}
}
