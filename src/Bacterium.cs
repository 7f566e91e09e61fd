/*
 * Moves a bacterium by random pushes. On difficulty 1, a click attaches the active reagent to it
 * when the bacterium's tag equals ReagentsManager.activeReagentTag.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class Bacterium : MonoBehaviour
{
    public bool isMove = true;

    /// <summary>
    /// Перемещение
    /// </summary>
    private Rigidbody2D rb;
    
    /// <summary>
    /// Скорость
    /// </summary>
    public float speed;

    /// <summary>
    /// Флажок для подключения бактерии
    /// </summary>
    public bool isHitActive;

    private static Dictionary<string, int> fx;

    private void Start()
    {
        isHitActive = false;
        rb = GetComponent<Rigidbody2D>();

    }

    private void Update()
    {
        if (isMove)
        {
            // Each frame adds a force whose x and y are random integers from -100 to 99 times
            // speed, giving a jittering drift. When stopped, velocity is zeroed every frame.
            rb.AddForce(new Vector2(Random.Range(-100, 100), Random.Range(-100, 100)) * speed, ForceMode2D.Force);
        }
        else
        {
            rb.velocity = Vector2.zero;
        }

        if (isHitActive)
        {
            // Once attached, the reagent is moved to this bacterium every frame, so it follows it.
            ReagentsManager.instance.Pos(gameObject.transform);
        }
    }

    private void OnMouseDown()
    {
        if (DifficultyController.instance.difficulty == 1)
        {
            // isCanReagentMove is shared: the first matching click clears it, so only one
            // bacterium takes the reagent until other code sets it again.
            if (ControllerDripEye.instance.isCanReagentMove)
            {
                switch (transform.tag)
                {
                    case "BacteriumRed":
                        // All three cases run the same steps. A tag matching no case, or differing
                        // from the active reagent tag, changes nothing here.
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumRed")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;

                            isHitActive = true;
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;

                    case "BacteriumGreen":
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumGreen")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;

                            isHitActive = true;
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;

                    case "BacteriumBlue":
                        if (ReagentsManager.instance.activeReagentTag == "BacteriumBlue")
                        {
                            ReagentsManager.instance.Pos(gameObject.transform);
                            BacteriumsManager.instance.bacteriumName = gameObject.name;

                            isHitActive = true;
                            ControllerDripEye.instance.isCanReagentMove = false;
                            Reagent.isBack = false;
                        }
                        break;                     
                }
            }
            
            // Any click on difficulty 1 stops this bacterium, whether or not the reagent was
            // attached.
            isMove = false;
        }  
    }
}
