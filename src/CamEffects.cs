/*
 * EffectsOf hides the blur object and fades the border sprite to transparent over two seconds with
 * sine easing.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public class CamEffects : MonoBehaviour
{
    public GameObject blur;
    public SpriteRenderer border;

    void Start()
    {
    }

    void Update()
    {

    }

    public void EffectsOf()
    {
        blur.SetActive(false);
        border.DOFade(0, 2).SetEase(Ease.InOutSine);
    }
}
