/*
 * Rate button that turns non-interactable each time it is enabled and becomes clickable once any
 * star is pressed; clicks while interactable raise OnRateClicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RateMePlugin
{
	[RequireComponent(typeof(Button))]
	public class RateButtonScript : MonoBehaviour, IPointerClickHandler
	{
		public static event System.Action OnRateClicked;
		private Button btn;

		public void Awake()
		{
			btn = GetComponent<Button>();

		}

		public void OnEnable()
		{
			btn.interactable = false;
			// The handler is removed in OnDisable, so the static star event does not keep calling
			// a disabled button.
			StarScript.OnStarClicked += OnStarClicked;
		}

		public void OnDisable()
		{
			StarScript.OnStarClicked -= OnStarClicked;
		}

		private void OnStarClicked(bool _positive, float x)
		{
			btn.interactable = true;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (btn.interactable)
			{
				if (OnRateClicked != null)
				{
					OnRateClicked();
				}
			}
		}
	}
}
