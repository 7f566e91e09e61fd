using UnityEngine;

public class DifficultyController : MonoBehaviour
{
    public static DifficultyController instance;

    public int difficulty;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetDifficulty(int newDifficulty)
    {
        difficulty = newDifficulty;
    }
}
