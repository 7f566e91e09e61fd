/*
 * Handles triggers on an obstacle's body and acts on the parent Obstacle cached in Awake. A player
 * on the same line starts a hearing on both Corridor and the player controller, once per obstacle.
 * A static obstacle on the same line makes it change line.
 */
using UnityEngine;

public class MainBodyDetector : MonoBehaviour
{
    Obstacle mainBehaviour;
    private void Awake()
    {
        mainBehaviour = GetComponentInParent<Obstacle>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            if (mainBehaviour.CurrentLine == PeppasControllerCorridor.Instance.CurrentLine
                && !PeppasControllerCorridor.Instance.IsHearing
                && !mainBehaviour.isRewiewed
                && !PeppasControllerCorridor.Instance.IsGoingToLift)
            {
                if (mainBehaviour.CurrentLine == 3 && mainBehaviour.type == ObsType.Crutch)
                {
                    return;
                }

                if (mainBehaviour.isGoingToLine)
                {
                    mainBehaviour.StopCrutching();
                } 

                // Integer Random.Range excludes the upper bound, so this plays "hp-5", "hp-6" or
                // "hp-7".
                AudioController.PlaySound("hp-" + Random.Range(5, 8));
                Corridor.Instance.StartHearing(mainBehaviour);
                PeppasControllerCorridor.Instance.StartHearing();
                mainBehaviour.isUnderRewiew = true;
                mainBehaviour.isRewiewed = true;
            }
        }

        if (coll.tag == "StaticObstacle")
        {
            if (mainBehaviour.CurrentLine == coll.GetComponent<StaticObstacle>().CurrentLine)
            {
                if (mainBehaviour.isGoingToLine 
                    && mainBehaviour.CurrentLine != 3
                    && mainBehaviour.CurrentLine != 4)
                {
                    mainBehaviour.StopCrutching();
                    mainBehaviour.ResetPosition();
                }
                mainBehaviour.ChangeLine();
            }
        }
    }
}
