/*
 * On a trigger contact, a door always counts as a hit, while a static obstacle counts only on the
 * player's CurrentLine with IsHearing, isLoose and IsGoingToLift all false; a hit plays a sound,
 * calls Hit and halts the corridor.
 */
using UnityEngine;

public class PappasBodyDetector : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D coll) {
        if ((coll.tag == "Door") || ((coll.tag == "StaticObstacle") && ((!PeppasControllerCorridor.Instance.IsHearing) && (coll.GetComponent<StaticObstacle>().CurrentLine == PeppasControllerCorridor.Instance.CurrentLine) && (!Corridor.Instance.isLoose) && (!PeppasControllerCorridor.Instance.IsGoingToLift)))) {
            // The integer overload of Random.Range excludes its upper bound, so this yields 0 or
            // 1, picking each sound with equal odds.
            if (Random.Range(0, 2) == 0) {
                AudioController.PlaySound("Удар с птичками");
            }
            else {
                AudioController.PlaySound("Удар со звездочками");
            }
            PeppasControllerCorridor.Instance.Hit();
            Corridor.Instance.StopSpawnAndScrolling();
        }
    }
}
