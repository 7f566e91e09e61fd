using System;
using UnityEngine;

/// <summary>
/// Lives across scenes and reports every key pressed to OnKeyPressed.
/// </summary>
public class KeyListener : MonoBehaviour
{
    public static event Action<KeyCode> OnKeyPressed;

    static readonly KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        foreach (KeyCode key in keys)
        {
            if (Input.GetKeyDown(key) && OnKeyPressed != null)
                OnKeyPressed(key);
        }
    }
}
