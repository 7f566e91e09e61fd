/*
 * Holds a sound name in nameSound; its Start and Update are empty.
 */
using UnityEngine;

public class SoundSymbol : MonoBehaviour
{
    public string nameSound;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
