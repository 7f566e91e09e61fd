/*
 * Base class for Toggle-based buttons that routes the Toggle's value changes to an overridable
 * OnValueChanged. It can centre the RectTransform pivot and lets subclasses set the toggle's state
 * while the ButtonClickSound component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    public bool center_pivot = true;
    protected ButtonClickSound   clicker;
    protected Toggle toggle;

    protected virtual void Awake()
    {
        // A Toggle on the same object is required, because the listener is attached to it in
        // Awake.
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnValueChanged);
        clicker = GetComponent<ButtonClickSound>();
        if (center_pivot) {
            var tr = GetComponent<RectTransform>();
            tr.pivot = new Vector2(.5f, .5f);
        }
    }
    protected virtual void OnValueChanged(bool val){}
    protected void SetToggle(bool isOn)
    {
        // Setting isOn still raises onValueChanged when the value changes, so OnValueChanged runs
        // while the clicker is disabled.
        EnableClicker(false);
        toggle.isOn = isOn;
        EnableClicker(true);
    }
    void EnableClicker(bool isEnabled)
    {
        if (clicker != null)
            clicker.enabled = isEnabled;
    }
}
