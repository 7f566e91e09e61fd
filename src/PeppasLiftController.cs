using UnityEngine;

public class PeppasLiftController : MonoBehaviour
{
    bool stepInverse;

    [HideInInspector]//от попыток назави остановить шаги с помощью AudioController.StopSound("Г_Шаг2"); приходится юзать эту не лучшую конструкцию
    public bool stopSteps;

    public void Step()
    {
        // Checked before toggling, so muting doesn't change which step sound plays next.
        if (stopSteps)
            return;
        // Starts false, so the first step plays the first sound.
        stepInverse = !stepInverse;
        if (stepInverse)
            AudioController.PlaySound("Г_Шаг1");
        else
            AudioController.PlaySound("Г_Шаг2");
    }
}
