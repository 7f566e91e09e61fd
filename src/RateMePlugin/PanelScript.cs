/*
 * Background panel of the rate dialogue. On each enable it resets its Image alpha to zero and
 * fades it up to 100/255 using unscaled time, registers itself with ExternalLinksManager until
 * disabled, and starts RateMeModule's localised voice clip. Show hides or reveals it by scaling to
 * zero or one rather than deactivating, so the object stays enabled and the link stays registered.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

namespace RateMePlugin
{
    [RequireComponent(typeof(Image))]
    public class PanelScript : MonoBehaviour, IExternalLink, IExternalLinkBuilder, IExternalLinkView
    {

        public float anim_speed = 0.05f;
        private float target_alpha = 100f / 255f;
        private bool animate = false;
        private Image img;
        private GameObject child;

        public bool IsStatic
        {
            get { return RateMeModule.Instance.scene_mode; }
        }

        public void OnEnable()
        {
            ShowBackground();
            CreateLink();
            RateMeModule.Instance.PlaySound(true);
        }

        public void OnDisable()
        {
            DestroyLink();
        }

        public void Awake()
        {
            img = GetComponent<Image>();
            var child = transform.GetChild(0);
            if (child != null)
            {
                this.child =  child.gameObject;
            } else
            {
                Debug.LogError("RateMe dialogue: You are missing Dialogue window in Panel");
            }
        }

        private void ShowBackground()
        {
            // Adding the negated alpha zeroes it, so every fade starts from fully transparent.
            SetAlpha(-img.color.a);
            animate = true;
        }

        private void ActivatePanel( bool show )
        {
            this.transform.localScale = show ? Vector3.one : Vector3.zero;
            RateMeModule.Instance.PuauseAudio(!show);
        }

        void Update()
        {
            if( animate )
            {
                var alpha = SetAlpha(Time.unscaledDeltaTime);
                // Exact equality is reliable because SetAlpha assigns target_alpha itself when
                // clamping; at one alpha unit per second the fade lasts about 0.39 seconds.
                if (alpha == target_alpha )
                {
                    animate = false;
                }
            }

        }

        private float SetAlpha(float delta)
        {
            var col = img.color;
            col.a += delta;
            if (col.a >= target_alpha)
            {
                col.a = target_alpha;
            }
            img.color = col;
            return col.a;
        }

        public void Show(bool show)
        {
            ActivatePanel(show);
        }


        public void CreateLink()
        {
            ExternalLinksManager.Instance.AddLink(this);
        }

        public void DestroyLink()
        {
            ExternalLinksManager.Instance.DeleteLink(this);
        }
    }
}
