using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class ReagentsManager : MonoBehaviour
{
    public static ReagentsManager instance;

    public List<GameObject> reagents;
    public List<GameObject> trays;
    public List<string> listReagentInactive = new List<string>();
    public List<string> listBacteriunmTag = new List<string>();

    public ParticleSystem particlePoint;

    public int countBacteriums;
    public string activeReagentTag;

    public int counterRed;
    public int counterBlue;
    public int counterGreen;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Both lists are filled in the same colour order, so one index picks a reagent and its
        // matching bacterium tag.
        listReagentInactive.Add("ReagentRed");
        listReagentInactive.Add("ReagentBlue");
        listReagentInactive.Add("ReagentGreen");

        listBacteriunmTag.Add("BacteriumRed");
        listBacteriunmTag.Add("BacteriumBlue");
        listBacteriunmTag.Add("BacteriumGreen");
    }

    // Update is called once per frame
    void Update()
    {
        // On difficulty 1 the count wraps back to 0 once it exceeds 2.
        if (DifficultyController.instance.difficulty == 1 && countBacteriums > 2)
        {
            countBacteriums = 0;
        }
    }
    public void SetTray(string name, string tag)
    {
    }
    /// <summary>
    /// name and tag must be a matching reagent/bacterium pair so both lists shrink together and
    /// stay aligned. The int overload of Random.Range excludes its maximum. With both lists empty,
    /// there is no next tray and nothing is picked.
    /// </summary>
    public void SetRandomTray(string name, string tag)
    {       
        AudioController.PlaySound("knopka");
        listReagentInactive.Remove(name);
        listBacteriunmTag.Remove(tag);
        // After RemoveAt(i), the next tray shifts into slot i and is not checked on this pass.
        for (int i = 0; i < trays.Count; i++)
        {
            if (trays[i].name == "Tray" + name)
            {
                trays.RemoveAt(i);
            }
        }
        if (listReagentInactive.Count == 0)
            return;
        int rnd = Random.Range(0, listReagentInactive.Count);
        string rndReagentName = listReagentInactive[rnd];
        activeReagentTag = listBacteriunmTag[rnd];
        TrayActive(rndReagentName);
    }

    void ReagentBack(int i)
    {
    }
    public void Pos(Transform pos)
    {
        for (int i = 0; i < reagents.Count; i++)
        {
            if (reagents[i].tag == activeReagentTag)
            {
                reagents[i].transform.DOMove(new Vector2(pos.position.x + 0.6f, pos.position.y + 0.6f), 0.4f);
                reagents[i].transform.DORotate(new Vector3(0, 0, 130), 0.4f);
            }
        }
    }

    public void ParticlePlay(Transform pos, Color color)
    {        
        particlePoint.transform.position = pos.transform.position;
        particlePoint.Play();

        // Set after Play. The colour applies to particles emitted from then on.
        particlePoint.startColor = color;
    }
}
