using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaltonismTable : MonoBehaviour
{
    /// <summary>
    /// Список звуков
    /// </summary>
    public string[] soundsName;

    /// <summary>
    /// Список теги каждой фигуры
    /// </summary>
    public string[] symbolsName;

    /// <summary>
    /// Массив для границы фигуры
    /// </summary>
    public SpriteRenderer[] borders;

    /// <summary>
    /// Рейкаст
    /// </summary>
    private RaycastHit2D hit;

    /// <summary>
    /// Список использованных фигур
    /// </summary>
    private List<int> usedSymbol;

    /// <summary>
    /// Рандомный номер
    /// </summary>
    private int rndNumber;

    /// <summary>
    /// Счетчик фигур
    /// </summary>
    private int counterSymbol;

    /// <summary>
    /// Рандомное имя
    /// </summary>
    public string rndName;

    /// <summary>
    /// Флажок касания
    /// </summary>
    public bool isTouch = true;

    private void Start()
    {
        isTouch = true;
        usedSymbol = new List<int>();
        SetSymbol();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Hit();
        }
    }

    /// <summary>
    /// Рейкаст
    /// </summary>
    private void Hit()
    {
        hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 100f);

        if (hit.collider != null && isTouch)
        {
            if (hit.transform.name == rndName)
            {
                AudioController.PlaySound("Poyav instrym");
                StartCoroutine(SymbolDone());
                hit.transform.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
                
            }
            else
            {
                StartCoroutine(SymbolFail());
            }

            isTouch = false;
        }
    }    

    /// <summary>
    /// Метод для уникальных фигур
    /// </summary>
    /// <returns></returns>
    public int SetUniqueSymbol()
    {
        int number = Random.Range(0, symbolsName.Length);

        if (usedSymbol.Count != symbolsName.Length)
        {
            if (usedSymbol.Contains(number))
            {
                return SetUniqueSymbol();
            }
            else
            {
                usedSymbol.Add(number);
                return number;
            }
        }
        else
        {
            DaltonismController.instance.NextTable();
            gameObject.transform.DOMoveX(-15f, 1f);
            gameObject.GetComponent<Animator>().Play("DaltonismTableHide");
            Destroy(gameObject, 0.8f);
            return number;
        }
    }

    /// <summary>
    /// Сет для фигур и звука
    /// </summary>
    private void SetSymbol()
    {
        rndNumber = SetUniqueSymbol();
        rndName = symbolsName[rndNumber];

        if (DaltonismController.instance.counterTable <= DaltonismController.instance.numberTable)
        {
            AudioController.Release(true);
            AudioController.PlaySound(soundsName[rndNumber]);
        }
    }

    /// <summary>
    /// Замена и пульсация границы
    /// </summary>
    /// <param name="color"> Цвет какой поставить </param>
    private void ColorBorderFade(Color color)
    {
        borders[rndNumber].DOFade(0.5f, 1f).SetLoops(0);
        borders[rndNumber].DOColor(color, 1f);
    }

    /// <summary>
    /// Если верно
    /// </summary>
    private void SoundDone()
    {
        AudioController.Release(true);
        AudioController.PlaySound("hp-" + Random.Range(72, 77));
    }


    /// <summary>
    /// Если неверно
    /// </summary>
    private void SoundFail()
    {
        AudioController.Release(true);
        AudioController.PlaySound("hp-" + Random.Range(77, 80));
    }

    /// <summary>
    /// Если верно
    /// </summary>
    /// <returns></returns>
    private IEnumerator SymbolDone()
    {
        SoundDone();
        ColorBorderFade(Color.green);
        yield return new WaitForSeconds(AudioController.GetSoundsEndTime());       
        SetSymbol();
        isTouch = true;
    }

    /// <summary>
    /// Если неверно
    /// </summary>
    /// <returns></returns>
    private IEnumerator SymbolFail()
    {
        SoundFail();
        ColorBorderFade(Color.red);
        yield return new WaitForSeconds(AudioController.GetSoundsEndTime());
        isTouch = true;
    }
}
