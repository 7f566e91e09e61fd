using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the click sound when its Button is clicked or its Toggle changes, while this is enabled.
/// </summary>
public class ButtonClickSound : MonoBehaviour
{
    void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(Click);
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
            toggle.onValueChanged.AddListener(val => Click());
    }

    void Click()
    {
        if (enabled)
            AudioController.PlaySound("knopka");
    }
}
