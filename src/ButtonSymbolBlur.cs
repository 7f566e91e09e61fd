using UnityEngine;

public class ButtonSymbolBlur : MonoBehaviour
{
    /// <summary>
    /// Имя данной фигуры
    /// </summary>
    public string nameSymbol;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Отправка имени данной фигуры
    /// </summary>
    public void SetName()
    {
        BlurSymbolController.instance.CheckName(nameSymbol);
    }
}
