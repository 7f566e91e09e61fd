/*
 * Uses DOTween, over one second each, to fade a sprite to mid-grey and to slide it along local x
 * to 0.8 or back to 0.1.
 */
using UnityEngine;
using DG.Tweening;

public class Serviette : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void ColorChange()
    {
        gameObject.GetComponent<SpriteRenderer>().DOColor(new Color(0.5f,0.5f,0.5f), 1f);
    }

    public void MoveRight()
    {
        gameObject.transform.DOLocalMoveX(0.8f, 1f);

    }

    public void MoveLeft()
    {
        gameObject.transform.DOLocalMoveX(0.1f, 1f);
    }
}
