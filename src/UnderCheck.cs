/*
 * A child trigger that compares the y of a touched line_1 or line_2 collider with its own to set
 * the parent Obstacle's lane, updating the sorting layer and line number together. Above line_2
 * means lane 2 and below it lane 3; above line_1 means lane 1 and below it lane 2. Equal heights
 * match no branch.
 */
using UnityEngine;

public class UnderCheck : MonoBehaviour {
    Obstacle parentBehaviour;
    void Awake() {
        // Ignoring the parent's own box collider keeps this trigger from reacting to its own
        // obstacle.
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), transform.parent.GetComponent<BoxCollider2D>());
        parentBehaviour = transform.GetComponentInParent<Obstacle>();
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.name == "line_2") {
            if (coll.transform.position.y < transform.position.y) {
                parentBehaviour.SetLineLayer(2);
                parentBehaviour.SetCurrentLineNumber(2);
                return;
            }
        }
        if (coll.name == "line_2") {
            if (coll.transform.position.y > transform.position.y) {
                parentBehaviour.SetLineLayer(3);
                parentBehaviour.SetCurrentLineNumber(3);
                return;
            }
        }
        if (coll.name == "line_1") {
            if (coll.transform.position.y < transform.position.y) {
                parentBehaviour.SetLineLayer(1);
                parentBehaviour.SetCurrentLineNumber(1);
                return;
            }
        }
        // This is the last check, so no return is needed.
        if (coll.name == "line_1") {
            if (coll.transform.position.y > transform.position.y) {
                parentBehaviour.SetLineLayer(2);
                parentBehaviour.SetCurrentLineNumber(2);
            }
        }
    }
}
