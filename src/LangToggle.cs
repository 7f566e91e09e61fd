/// <summary>
/// A toggle in the language list: it shows on for the current language, and switching it on makes
/// its language the current one. Texts pick the change up when they are enabled again.
/// </summary>
public class LangToggle : ToggleButton
{
    public Languages.Language lang;

    void Start()
    {
        SetToggle(lang == Languages.GetLanguage());
    }

    protected override void OnValueChanged(bool val)
    {
        if (val)
            Languages.SetLanguage(lang);
    }
}
