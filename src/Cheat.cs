/*
 * Counts the hidden button sequence Up, Down, Up, Down and loads the "Lift" scene on the last
 * press. Any press out of order resets counter to 0, so Up, Up leaves it at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cheat : MonoBehaviour
{
    /// <summary>
    /// Переменная для попадения в чит-комнату
    /// </summary>
    private int counter;

    /// <summary>
    /// Вверх
    /// </summary>
    public void BtnUp()
    {
        if (counter == 0)
        {
            counter++;
        }
        else if (counter == 2)
        {
            counter++;
        }
        else
        {
            counter = 0;
        }
    }

    /// <summary>
    /// Вниз
    /// </summary>
    public void BtnDown()
    {
        if (counter == 1)
        {
            counter++;
        }
        else if (counter == 3)
        {
            SceneManager.LoadScene("Lift");
        }
        else
        {
            counter = 0;
        }
    }
}
