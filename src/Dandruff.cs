/*
 * Controls one dandruff flake that is brought under a magnifying camera: clicked on difficulty 1,
 * dragged on difficulty 2. The static nameDandruf holds the selected flake's name, so selecting
 * one flake makes the previously selected flake tween back to point in LateUpdate. The first
 * inspection asks DandrufController for a unique post effect and keeps it in typeDandrufEffect.
 * Later inspections reuse that effect and play the incorrect sound, and the serviette moves right
 * during inspection and left on return.
 */
using DG.Tweening;
using UnityEngine;

public class Dandruff : MonoBehaviour
{
    /// <summary>
    /// Static string для возможности коннекта двух скриптов
    /// </summary>
    public static string nameDandruf;

    /// <summary>
    /// Вектор для того что бы перемещать перхоть
    /// </summary>
    private float positionLerp;

    /// <summary>
    /// Одиночный вызов
    /// </summary>
    private bool isOneCall;

    /// <summary>
    /// Перемещение перхоти
    /// </summary>
    private bool isMovingDandruf;

    /// <summary>
    /// Перхоть выбрана: увеличение или возврат запускается один раз при смене выбора
    /// </summary>
    private bool isSelected;

    /// <summary>
    /// Серфетка
    /// </summary>
    public Serviette serviette;

    /// <summary>
    /// Позиция для возврата перхоти
    /// </summary>
    public Transform point;

    /// <summary>
    /// Текущее состояние перхоти
    /// </summary>
    private MonoBehaviour typeDandrufEffect;

    private void Start()
    {
        // A single space matches no flake name, so no flake starts selected.
        nameDandruf = " ";
        isOneCall = true;
        positionLerp = 0f;
        if (DifficultyController.instance.difficulty == 1)
        {
            gameObject.GetComponent<Animator>().enabled = true;
        } else if (DifficultyController.instance.difficulty == 2)
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    private void Update()
    {
        
    }
    
    /// <summary>
    /// Метод для управления перхотью
    /// </summary>
    private void LateUpdate()
    {       
        // isMovingDandruf is only set by a difficulty 1 click, so this per-frame path serves that
        // mode.
        if (isMovingDandruf)
        {
            DandrufMoving();
        }
    }

    /// <summary>
    /// Метод для управления перхотью
    /// </summary>
    private void DandrufMoving()
    {
        if (nameDandruf == gameObject.name)
        {
            // isSelected turns the per-frame name check into edge triggers. The zoom-in steps run
            // once when this flake becomes selected, and the return steps run once when another
            // flake takes the name.
            if (!isSelected)
            {
                isSelected = true;
                EnablePostEffects();
                gameObject.transform.DOScale(1f, 1f);
                gameObject.transform.DORotate(new Vector3(0f, 0f, 50f), 1f);
                gameObject.GetComponent<Animator>().SetBool("isPlay", true);
            }

            // While selected, the camera is sent this flake's position every frame.
            DandrufController.instance.CamDrag(gameObject.transform.position.x, gameObject.transform.position.y);
        }
        else
        {
            if (isSelected)
            {
                isSelected = false;
                serviette.MoveLeft();
                gameObject.GetComponent<Animator>().SetBool("isPlay", false);
                gameObject.transform.DOMove(new Vector2(point.transform.position.x, point.transform.position.y), 1f);
                gameObject.transform.DORotate(new Vector3(0f, 0f, 90f), 1f);
                gameObject.transform.DOScale(0.2f, 1f);
            }
        }
    }

    /// <summary>
    /// Метод для включения соответствующего поста эффекта
    /// </summary>
    private void EnablePostEffects()
    {
        if (typeDandrufEffect == null)
        {
            DandrufController.instance.PlaneCamEnable();
            // When the controller reports isDone, no effect is taken and typeDandrufEffect stays
            // null, so this branch runs again on the next call.
            if (!DandrufController.instance.isDone)
            {
                typeDandrufEffect = DandrufController.instance.SetUniquePostEffect();
                DandrufController.instance.SetPostEffect(typeDandrufEffect);
            }
            serviette.ColorChange();
            serviette.MoveRight();
        }
        else
        {
            // isOneCall limits the repeat branch to once per click or release, since a drag calls
            // this method every frame.
            if (isOneCall)
            {
                DandrufController.instance.SoundIncorrect();
                DandrufController.instance.PlaneCamEnable();
                DandrufController.instance.SetPostEffect(typeDandrufEffect);
                serviette.MoveRight();
                isOneCall = false;
            }
        }
    }

    private void OnMouseDown()
    {
        // The sound plays even while paused; only the selection itself is gated by isPause.
        AudioController.PlaySound("Vubor_lypu");
        if (!UIController.instance.isPause)
        {
            if (DifficultyController.instance.difficulty == 1)
            {
                DandrufController.instance.PlaneCamScale();
                nameDandruf = gameObject.name;
                isMovingDandruf = true;
                isOneCall = true;
            }
        }
    }

    /// <summary>
    /// Метод который просчиотывает перемещение перхоти
    /// </summary>
    private void OnMouseDrag()
    {        
        if (!UIController.instance.isPause)
        {
            if (DifficultyController.instance.difficulty == 2)
            {
                positionLerp += Time.deltaTime / 0.6f;
                gameObject.transform.DOScale(1f, 1f);
                gameObject.transform.DORotate(new Vector3(0f, 0f, 50f), 1f);
                EnablePostEffects();
                if (!DandrufController.instance.isBack)
                {
                    Vector3 mouseMove = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The flake sits 2.5 left of and 2 above the cursor at z -2, and the camera
                    // gets the same point. While the controller's isBack is set, the flake is not
                    // moved.
                    gameObject.transform.position = new Vector3(mouseMove.x - 2.5f, mouseMove.y + 2f, -2f);
                    DandrufController.instance.CamDrag(mouseMove.x - 2.5f, mouseMove.y + 2f);
                }            
            }
        }
    }

    /// <summary>
    /// Метод для возврата перхоти на место
    /// </summary>
    private void OnMouseUp()
    {
        if (!UIController.instance.isPause)
        {
            if (DifficultyController.instance.difficulty == 2)
            {
                // Re-arms the repeat branch of EnablePostEffects for the next drag.
                isOneCall = true;
                gameObject.transform.DOMove(new Vector2(point.transform.position.x, point.transform.position.y), 1f);
                gameObject.transform.DORotate(new Vector3(0f, 0f, 90f), 1f);
                gameObject.transform.DOScale(0.2f, 1f);
                positionLerp = 0f;
                serviette.MoveLeft();
                DandrufController.instance.PlaneCamDisable();
            }
        }
    }
}
