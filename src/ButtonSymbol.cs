using UnityEngine;

public class ButtonSymbol : MonoBehaviour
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
        AudioController.PlaySound("knopka");
        SelectSymbolController.instance.CheckButton(nameSymbol);
    }
}
