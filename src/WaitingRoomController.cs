/*
 * Runs the waiting-room scene. Awake fills each time label with a distinct entry from times and
 * shows one of them on the clock as rndTime. Start opens the door, walks the nurse in and puts
 * circle over a random patient. When isPatientAndNurseGo turns true, Update sends the nurse out,
 * closes the door and loads the Cabinet scene.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FenveFen;
using UnityEngine.UI;

public class WaitingRoomController : MonoBehaviour
{

    #region Instance
    public static WaitingRoomController instance;
    #endregion

    /// <summary>
    /// Переменная таймера
    /// </summary>
    public TextMesh[] txtTime;

    /// <summary>
    /// Переменная таймера в низком сложности
    /// </summary>
    public Text[] txtTimeUI;

    /// <summary>
    /// Массив временных интервалов
    /// </summary>
    public string[] times = { "7:50", "10:30", "12:40", "13:20", "15:30", "16:40", "17:50" };

    /// <summary>
    /// Список уникальных интервалов
    /// </summary>
    public List<string> uniqueTime = new List<string>();

    /// <summary>
    /// Переменная сложности
    /// </summary>
    public bool isLowDifficulty;

    /// <summary>
    /// Переменная для появления медсестры
    /// </summary>
    public bool isNurseCanGo;

    /// <summary>
    /// Переменная для возможности перехода 
    /// </summary>
    public bool isPatientAndNurseGo;

    /// <summary>
    /// Таймер рандомный
    /// </summary>
    public string rndTime;

    /// <summary>
    /// Часы
    /// </summary>
    public GameObject clockTime;

    /// <summary>
    /// Дверь
    /// </summary>
    public GameObject door;

    /// <summary>
    /// Медсестра
    /// </summary>
    public GameObject nurse;

    /// <summary>
    /// Круг
    /// </summary>
    public GameObject circle;

    /// <summary>
    /// Массив пациентов
    /// </summary>
    public GameObject[] patients;

    private void Awake()
    {
        AudioController.StopSound("Shagi");
        instance = this;
        // Puts the clock's text mesh on the Canvas sorting layer at order 1, so it draws in that
        // layer's order.
        clockTime.GetComponent<MeshRenderer>().sortingLayerName = "Canvas";
        clockTime.GetComponent<MeshRenderer>().sortingOrder = 1;
        // Only difficulties 1 and 2 fill the labels; any other value leaves them and rndTime
        // unset.
        if (DifficultyController.instance.difficulty == 1)
        {
            isLowDifficulty = true;
            SetTimeTxt();
        }
        else if (DifficultyController.instance.difficulty == 2)
        {
            isLowDifficulty = false;
            SetTimeTxt();
        }
        
    }

    private void Start()
    {
        StartCoroutine(INurseCome());
        PatientsCircleShow();
    }

    /// <summary>
    /// Подсветка пациента
    /// </summary>
    private void PatientsCircleShow()
    {
        int patientIndex = Random.Range(0, patients.Length);
        // The highlight sits 1.5 units above the chosen patient at z 0.
        circle.transform.position = new Vector3(patients[patientIndex].transform.position.x, patients[patientIndex].transform.position.y + 1.5f, 0f);
    }

    /// <summary>
    /// Убирает подсветку пациента
    /// </summary>
    public void PatientsCircleHide()
    {
        circle.SetActive(false);
    }
    private void SetTimeTxt()
    {
        // Each slot needs a distinct time, so txtTime may hold at most as many entries as times
        // (seven by default). txtTimeUI must be at least as long as txtTime, and both labels show
        // the same value.
        for (int i = 0; i < txtTime.Length; i++)
        {
            string rndUnique = GetUniqueTime();
            txtTime[i].text = rndUnique;
            txtTimeUI[i].text = rndUnique;
        }

        // The clock shows one of the times just displayed. For example, labels 12:40, 7:50 and
        // 16:40 could give a clock and rndTime of 7:50.
        string randomTime = txtTime[Random.Range(0, txtTime.Length)].text;
        clockTime.GetComponent<TextMesh>().text = randomTime;
        rndTime = randomTime;
    }

    private string GetUniqueTime()
    {
        // Draws at random and retries by recursion until it finds a time not yet in uniqueTime,
        // then records it there.
        string randomTime = times[Random.Range(0, times.Length)];

        if (!uniqueTime.Contains(randomTime))
        {
           uniqueTime.Add(randomTime);
            return randomTime;
        }
        else
        {
            return GetUniqueTime();
        }
        
    }

    /// <summary>
    /// Время пришествия медсестры
    /// </summary>
    /// <returns></returns>
    private IEnumerator INurseCome()
    {
        yield return new WaitForSeconds(1f);
        door.GetComponent<Animator>().Play("WaitingRoomDoors");
        yield return new WaitForSeconds(1f);
        // The nurse walks to x 4.27 over 3 s at constant speed and switches to Idle when the tween
        // completes.
        nurse.transform.DOMoveX(4.27f, 3f).SetEase(Ease.Linear).OnComplete(() => nurse.GetComponent<Animator>().Play("Idle"));
        nurse.GetComponent<Animator>().Play("Walk");

        if (DifficultyController.instance.difficulty == 1)
        {
            // Both difficulties wait out the 3 s walk, so isNurseCanGo becomes true about 5 s
            // after Start.
            yield return new WaitForSeconds(3f);
            isNurseCanGo = true;
        }

        if (DifficultyController.instance.difficulty == 2)
        {
            yield return new WaitForSeconds(3f);
            isNurseCanGo = true;
        }

    }

    /// <summary>
    /// Переход на следующую сцену
    /// </summary>
    /// <returns></returns>
    private IEnumerator INurseAndPatientsGo()
    {
        yield return new WaitForSeconds(1f);
        // Negating the x scale flips the nurse to face the exit before she walks to x 8.76.
        nurse.transform.localScale = new Vector2(nurse.transform.localScale.x * -1, nurse.transform.localScale.y);
        nurse.transform.DOMoveX(8.76f, 3f).SetEase(Ease.Linear).OnComplete(() => nurse.GetComponent<Animator>().Play("Idle"));
        nurse.GetComponent<Animator>().Play("Walk");
        yield return new WaitForSeconds(3.5f);
        // A negative speed runs the door clip in reverse.
        door.GetComponent<Animator>().speed = -1;
        door.GetComponent<Animator>().Play("WaitingRoomDoors");
        door.GetComponent<Animator>().speed = -1;
        yield return new WaitForSeconds(0.5f);
        FenveFen.SceneLoader.Instance.SwitchToScene(Scenes.Cabinet, SceneLoader.TransitionMethod.Default);
    }

    private void Update()
    {
        // Clearing the flag right after starting the coroutine keeps it from starting again on
        // later frames.
        if (isPatientAndNurseGo)
        {
            StartCoroutine(INurseAndPatientsGo());
            isPatientAndNurseGo = false;
        }
    }
}
