/// <summary>
/// A toggle in the language list: it shows on for the current language, and switching it on makes
/// its language the current one, switches the other languages off and refreshes the texts.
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
        if (!val)
            return;
        Languages.SetLanguage(lang);
        foreach (LangToggle other in transform.parent.GetComponentsInChildren<LangToggle>())
            if (other != this)
                other.SetToggle(false);
        // LanguageText reads its text on enable.
        foreach (LanguageText text in FindObjectsOfType<LanguageText>(false))
        {
            text.enabled = false;
            text.enabled = true;
        }
    }
}
