/*
 * Plays the hp-11 voice line once when the scene starts.
 */
using UnityEngine;

public class OculistController : MonoBehaviour
{
    void Start()
    {
        AudioController.PlaySound("hp-11");

    }

    void Update()
    {
        
    }
}
