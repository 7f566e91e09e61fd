using UnityEngine;

public class Blot : MonoBehaviour
{
    public static Blot instance;

    /// <summary>
    /// Позиция в начале игры
    /// </summary>
    public Transform point;

    /// <summary>
    /// Анимация пятна
    /// </summary>
    public Animator anim;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Получение позиции пятна
    /// </summary>
    /// <returns></returns>
    public Vector2 GetPos()
    {
        return point.position;
    }
}
