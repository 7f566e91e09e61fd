/*
 * Handles the pupil dilator. A difficulty 1 click applies it at once. On difficulty 2 it is
 * dragged and applies when its nozzle first lands over a collider tagged "Eye"; on release it
 * shrinks and Update eases it back to point.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dilator : MonoBehaviour
{
    /// <summary>
    /// Транформ сопла
    /// </summary>
    public Transform nozzle;

    /// <summary>
    /// Позиция от куда, расширитель появляется
    /// </summary>
    public Transform point;

    //Рейкаст
    private RaycastHit2D hit;

    /// <summary>
    /// Одиночный вызов
    /// </summary>
    private bool isOnePlay;

    /// <summary>
    /// Позиции для перемещения
    /// </summary>
    private float positionLerp, backLerp;

    /// <summary>
    /// Можно вернуть обратно
    /// </summary>
    private bool isBack;

    private void Start()
    {
        isOnePlay = true;
    }

    void Update()
    {
        if (isBack)
        {
            backLerp += Time.deltaTime / 0.6f;
            // backLerp rises by 1 per 0.6 s and Mathf.Lerp clamps it, so the dilator eases from
            // where it is and rests exactly on point after 0.6 s.
            gameObject.transform.position = new Vector3(Mathf.Lerp(transform.position.x, point.position.x, backLerp), Mathf.Lerp(transform.position.y, point.position.y, backLerp), 0f);
        }
    }

    /// <summary>
    /// Однократное нажатие
    /// </summary>
    private void OnMouseDown()
    {
        AudioController.PlaySound("knopka");
        if (DifficultyController.instance.difficulty == 1)
        {
            StartCoroutine(EyeDilator());
        }
    }

    /// <summary>
    /// Перемещение расширителя
    /// </summary>
    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            isBack = false;
            positionLerp += Time.deltaTime / 0.6f;
            // The cursor offset grows from 0 to 1 unit left and up over the first 0.6 s of a drag.
            gameObject.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0, 1, positionLerp), 0f);
            gameObject.transform.DOScale(1f, 1f);
            Hit();
        }
    }

    /// <summary>
    /// Возврат на место
    /// </summary>
    private void OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            gameObject.transform.DOScale(0.2f, 1f);
            positionLerp = 0f;
            backLerp = 0f;
            isBack = true;
        }
    }

    /// <summary>
    /// Луч
    /// </summary>
    private void Hit()
    {
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100f);

        if (hit.collider != null)
        {
            // isOnePlay is never set back to true here, so a drag applies the dilator at most
            // once.
            if (hit.transform.tag == "Eye" && isOnePlay)
            {
                StartCoroutine(EyeDilator());
                isOnePlay = false;
            }
        }
    }

    /// <summary>
    /// Расширения зрачка
    /// </summary>
    /// <returns></returns>
    private IEnumerator EyeDilator()
    {
        // The zero-length wait defers the remaining steps past the current frame.
        yield return new WaitForSeconds(0f);
        AudioController.PlaySound("Razkrivayt glaz");
        // No yield follows, so the DilatorController calls below still run after the object is
        // deactivated.
        gameObject.SetActive(false);
        DilatorController.instance.EyeDilator();
        DilatorController.instance.panelDilatorHide();
        DilatorController.instance.isDone = true;
    }
}
