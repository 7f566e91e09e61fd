/*
 * Debug helpers that load a scene by name or reset saved progress to level 1.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using FenveFen;


public class SceneSkipManager : MonoBehaviour
{
    public string SceneName;
    public void SwitchToScene()
    {
        SceneManager.LoadScene(SceneName);
    }

    public void ResetProgress()
    {
        ProgressManager.SetLevel(1);
    }

}
