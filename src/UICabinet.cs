/*
 * Cabinet scene UI. The skip button slides in one second after start. Each press loads the
 * corridor or the lift in turn, using a static flag stored in ManagerMiniGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
using DG.Tweening;

public class UICabinet : MonoBehaviour
{
    public RectTransform btnSkip;
    void Start()
    {
        StartCoroutine(ShowSkip());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BtnSkip()
    {
        // The flag starts true, so the first skip goes to the corridor. The flag persists across
        // scenes, so skips alternate between the two scenes.
        if (ManagerMiniGame.isStrtCorridor == true)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Corridor,
                SceneLoader.TransitionMethod.Default);
            ManagerMiniGame.isStrtCorridor = false;
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Lift,
                SceneLoader.TransitionMethod.Default);
            ManagerMiniGame.isStrtCorridor = true;
        }
    }

    /// <summary>
    /// The one-second delay keeps the skip button hidden while the scene opens.
    /// </summary>
    IEnumerator ShowSkip()
    {
        yield return new WaitForSeconds(1.0f);
        UIController.instance.Move(btnSkip,new Vector2(-50,0), 0.5f);
    }
}
