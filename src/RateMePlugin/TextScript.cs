/*
 * Fills the attached Text with RateMeModule's localised prompt each time it is enabled, so it
 * follows the current device language.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RateMePlugin
{
    [RequireComponent(typeof(Text))]
    public class TextScript : MonoBehaviour
    {
        private Text txt;

        public void Awake()
        {
            txt = GetComponent<Text>();
        }

        public void OnEnable()
        {
            txt.text = RateMeModule.Instance.GetLocalisedText();
        }

    }
}
