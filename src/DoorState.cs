/*
 * A trigger under a door toggles the parent Animator's "IsOpened" flag: a collider named
 * DoorCloser closes an open door, and a Crutch obstacle that is moving to a line opens it and
 * plays a sound.
 */
using UnityEngine;

public class DoorState : MonoBehaviour
{
    Animator animator;
    void Start ()
    {
        animator = GetComponentInParent<Animator> ();
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.name == "DoorCloser")
        {
            if (animator.GetBool ("IsOpened"))
            {
                animator.SetBool ("IsOpened", false);
            }
        }
        if (coll.tag == "Obstacle")
        {
            if (coll.GetComponent<Obstacle> ().type == ObsType.Crutch
                && coll.GetComponent<Obstacle> ().isGoingToLine)
            {
                AudioController.PlaySound ("Koza otk dver");

                GetComponentInParent<Animator> ().SetBool ("IsOpened", true);
            }
        }
    }
}
