/*
 * Drives one spray can in the blot mini-game. The player sends it to the blot with a click on
 * difficulty 1 or a drag on difficulty 2. While its nozzle is over a collider tagged "Blot", it
 * plays looped spray sound, particles and a push animation. Only the can whose aerosolNumber
 * equals ControllerDripEye.rndAerosol fills circleBar, and a full bar marks the blot dead and
 * switches its animation to burn. Any other can plays the blot's fun animation and is sent back by
 * BackAerosol.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Aerosol : MonoBehaviour
{
    /// <summary>
    /// Номер аэрозоля
    /// </summary>
    public int aerosolNumber;

    /// <summary>
    /// "Круг" состояния
    /// </summary>
    public Image circleBar;

    /// <summary>
    /// Выхади аэрозоля
    /// </summary>
    public ParticleSystem aerosolParticle;

    /// <summary>
    /// Транформ аэрозоля
    /// </summary>
    public Transform nozzle;

    /// <summary>
    /// Точка от куда начинается аэрозоля
    /// </summary>
    public Transform point;

    /// <summary>
    /// Поднос для аэрозолей
    /// </summary>
    public GameObject tray;

    /// <summary>
    /// Переменные для поворота
    /// </summary>
    private float positionLerp, backLerp;

    /// <summary>
    /// Позиция рейкаста
    /// </summary>
    private RaycastHit2D hit;

    /// <summary>
    /// УВеличение
    /// </summary>
    private float speedIncrement = 0.2f;

    /// <summary>
    /// Уменьшение
    /// </summary>
    private float speedDecremend = 0.4f;

    /// <summary>
    /// Можно ли вернуть аэрозоль назад
    /// </summary>
    private bool isBack;

    /// <summary>
    /// Был ли проигран партикл
    /// </summary>
    private bool isPlayParticle;

    /// <summary>
    /// Одиночные проигрывания
    /// </summary>
    private bool isCircleBarFull = true;
    /// <summary>
    /// True while the spray loop is not playing. It goes false when PlaySoundLoop starts and true
    /// when StopSound runs, so the loop starts and stops once per contact.
    /// </summary>
    private bool isSoundPlay = true;
    /// <summary>
    /// Static, so all cans share one lock. On difficulty 1, one click blocks every can until
    /// BackAerosol sets it true again.
    /// </summary>
    private static bool isCanMove;
    /// <summary>
    /// Set by a difficulty 1 click so Update calls Hit every frame while the can tweens to the
    /// blot.
    /// </summary>
    private bool isHitActive;
    /// <summary>
    /// Keeps a wrong can from starting BackAerosol again on each frame of contact. It is cleared at
    /// the end of that coroutine.
    /// </summary>
    private bool isOnePlay;



    private void Start()
    {
        isCanMove = true;
    }

    private void Update()
    {
        if (isBack)
        {
            // backLerp rises by 1 per 0.6 s, and each frame lerps from the current position toward
            // point, so the can eases in. Mathf.Lerp clamps t, so the can lands exactly on point
            // after 0.6 s; at 60 fps the first frame covers about 2.8% of the distance.
            backLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Mathf.Lerp(transform.position.x, point.position.x, backLerp), Mathf.Lerp(transform.position.y, point.position.y, backLerp));
           
            // The correct can's bar follows it home and drains at 0.4 per second, so a full bar
            // empties in 2.5 s, twice as fast as it fills.
            if (ControllerDripEye.rndAerosol == aerosolNumber)
            {
                circleBar.transform.position = transform.position;
                circleBar.fillAmount -= Time.deltaTime * speedDecremend;
            }
        }

        // isCircleBarFull makes this run once per can. The zero-duration fade hides the bar at
        // once.
        if (isCircleBarFull && circleBar.fillAmount >= 1)
        {
            ControllerDripEye.isBlotDead = true;

            circleBar.DOFade(0f, 0f);
            isCircleBarFull = false;
            Blot.instance.anim.SetBool("isAngry", false);
            Blot.instance.anim.SetBool("isBurn", true);
        }

        if (isHitActive)
        {
            Hit();
        }
    }

    private void OnMouseDown()
    {
        if (DifficultyController.instance.difficulty == 1 && isCanMove)
        {
            transform.DOMove(Blot.instance.GetPos(), 1);
            isHitActive = true;
            isCanMove = false;
        }
    }

    private void OnMouseDrag()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            isBack = false;
            backLerp = 0;
            // The cursor offset ramps over 0.6 s. At 0.3 s t is 0.5, so the can sits 0.5 left and
            // 0.5 above the pointer; from 0.6 s on it stays 1 left and 1 above.
            positionLerp += Time.deltaTime / 0.6f;
            gameObject.transform.position = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - Mathf.Lerp(0, 1, positionLerp), Camera.main.ScreenToWorldPoint(Input.mousePosition).y + Mathf.Lerp(0, 1, positionLerp));
            Hit();
        }
    }

    private void  OnMouseUp()
    {
        if (DifficultyController.instance.difficulty == 2)
        {
            Blot.instance.anim.SetBool("isAngry", false);
            Blot.instance.anim.SetBool("isFun", false);
            aerosolParticle.Stop();
            isPlayParticle = false;
            gameObject.GetComponent<Animator>().SetBool("isPush", false);
            gameObject.transform.rotation = Quaternion.Euler(0f,0f,0f);
            positionLerp = 0f;
            isBack = true;
            AudioController.StopSound("Balonchik s kraskoi");
            isSoundPlay = true;
        }
    }

    private void Hit()
    {
        // A zero direction turns the ray into a point test at the nozzle, so hit is whatever
        // collider lies under the nozzle tip.
        hit = Physics2D.Raycast(nozzle.position, Vector2.zero, 100);

        if (hit.collider != null)
        {
            if (hit.transform.tag == "Blot")
            {
                if (isSoundPlay)
                {
                    AudioController.PlaySoundLoop("Balonchik s kraskoi");
                    isSoundPlay = false;
                }

                if (!isPlayParticle)
                {
                    aerosolParticle.Play();
                    isPlayParticle = true;
                }

                gameObject.GetComponent<Animator>().SetBool("isPush", true);

                if (ControllerDripEye.rndAerosol == aerosolNumber)
                {
                    circleBar.transform.position = transform.position;
                    // At 0.2 per second, about 5 s of steady spray fills the bar from empty.
                    circleBar.fillAmount += Time.deltaTime * speedIncrement;
                    Blot.instance.anim.SetBool("isAngry", true);
                    
                }
                else
                {
                    if (!isOnePlay)
                    {
                        Blot.instance.anim.SetBool("isFun", true);
                        StartCoroutine(BackAerosol());
                        isOnePlay = true;
                    }
                }

              
                
            }
            else
            {
                if (!isSoundPlay)
                {
                    AudioController.StopSound("Balonchik s kraskoi");
                    isSoundPlay = true;
                }
                
               gameObject.GetComponent<Animator>().SetBool("isPush", false);
               aerosolParticle.Stop();
               isPlayParticle = false;
            }
        } else
        {
            if (!isSoundPlay)
            {
                AudioController.StopSound("Balonchik s kraskoi");
                isSoundPlay = true;
            }

            gameObject.GetComponent<Animator>().SetBool("isPush", false);
            aerosolParticle.Stop();
            isPlayParticle = false;
        }
    }

    /// <summary>
    /// Возвращение распылителя в исходную позицию
    /// </summary>
    /// <returns></returns>
    private IEnumerator BackAerosol()
    {
        yield return new WaitForSeconds(1f);
        AudioController.Release(true);
        float delay = AudioController.PlaySound("hp-36");
        yield return new WaitForSeconds(delay);
        Blot.instance.anim.SetBool("isFun", false);
        // The shared lock and isOnePlay are cleared only after the 1 s return tween, so no can
        // responds while this one travels back.
        gameObject.transform.DOMove(point.position, 1f);
        yield return new WaitForSeconds(1f);
        isCanMove = true;
        isOnePlay = false;
    }
}
