/*
 * Toggles a panel open or closed with a DOTween sequence. The panel slides its own RectTransform
 * by its width or height along slide_direction, while an optional Rotator turns 180 degrees at the
 * same time. When a child ScrollRect exists, Init gathers its LangToggle items, and opening the
 * panel scrolls to the item matching the current language. Init, called from Start, resets the
 * panel to closed at the local origin.
 */
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

public class SlidingPanel : MonoBehaviour
{
    public float sliderDeuration = .5f;
    protected bool sliderShown;
    protected bool isMoving;
    protected RectTransform Slider;
    public RectTransform Rotator;

    private ScrollRect scroller;

    [Tooltip("Set y = 1 to slide up or y = -1 to slide down")]
    public Vector2 slide_direction;

    private Sequence seq;

    public LangToggle[] children;

    /// <summary>
    /// Mirrors the scroller's vertical position each frame while a scroller exists.
    /// </summary>
    public float scroll_pos;
    void Update() {
        if (scroller)
            scroll_pos = scroller.verticalNormalizedPosition;
    }
    void Awake()
    {
        Slider = GetComponent<RectTransform>();
        scroller = GetComponentInChildren<ScrollRect>();
    }
    public virtual void Init()
    {
        if (scroller != null) {
            children = scroller.content.GetComponentsInChildren<LangToggle>();
        } else {
            Debug.Log("Scroller is null, not lang panel");
        }
        isMoving = sliderShown = false;

        if (Rotator != null) {
            Rotator.localRotation = Quaternion.identity;
        }
        
        if (Slider != null) {
            Slider.localPosition = Vector3.zero;
        }
    }
    void Start()
    {
        Init();
    }
    public void ShowMenu()
    {
        // Если панель открывающихся язык и пользователь меняет язык, то скролл панели будет идти к центту
        if (seq != null && isMoving)
            seq.Kill();
        // Flipped before the tween is built, because both the tween targets and the scroll step
        // read the new state.
        sliderShown = !sliderShown;
        if (sliderShown && scroller != null && children != null && children.Length > 0) {
            Languages.Language current = Languages.GetLanguage();
            int idx = -1;
            for (int i = 0; i < children.Length; i++) {
                if (children[i].lang == current) {
                    idx = i;
                    break;
                }
            }
            if (idx >= 0) {
                StartCoroutine(ScrollToActive(GetScrollPos(idx)));
            }
        }


        isMoving = true;
        // Join makes the rotation and the slide run at the same time over sliderDeuration, and
        // each starts from wherever a killed sequence left its transform.
        seq = DOTween.Sequence();

        if (Rotator != null) {
            seq.Join(Rotator.DOLocalRotate(sliderShown ? new Vector3(0, 0, 180) : Vector3.zero, sliderDeuration));
        }

        if (Slider != null) {
            // With a width of 300 and slide_direction (1, 0), opening moves the panel to x 300,
            // and closing returns it to 0.
            seq.Join(
                Slider.DOLocalMove(
                    new Vector2(
                        sliderShown ? Slider.rect.width * slide_direction.x : 0,
                        sliderShown ? Slider.rect.height * slide_direction.y : 0),
                    sliderDeuration)
                        .SetEase(Ease.Linear));
        }
        // The appended callback runs only after the joined tweens finish, so isMoving stays true
        // for the whole animation.
        seq.AppendCallback(delegate { isMoving = false; });
    }
    /// <summary>
    /// Скролл на активный елемент по центру
    /// </summary>
    /// <param name="active_item">активный елемент</param>
    float GetScrollPos(int active_item) {
        // Maps an index to a vertical normalized position where 1 is the top: with 5 children,
        // index 2 gives 1 - 2/4 = 0.5. A single child returns 1 here, before the division by zero
        // could happen.
        if (active_item == 0)
            return 1;
        else if (active_item == children.Length -1)
            return 0;
        return 1 - ((float)active_item / (children.Length - 1));
    }
    IEnumerator ScrollToActive(float pos) {
        // Waits until the end of the frame so the position is set after this frame's layout has
        // been built.
        yield return new WaitForEndOfFrame();
        scroller.verticalNormalizedPosition = pos;
    }
    void StopMoving()
    {
        isMoving = false;
    }
}
