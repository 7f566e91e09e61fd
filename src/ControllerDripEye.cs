/*
 * Runs an eye-drop round. Start shows a random set of mucus objects and picks a reagent round,
 * where counted bacteria remove the reagent panel, or an aerosol round, where the blot's death
 * removes the aerosol panel. Either path brings up cotton buds. Once no object tagged Mocu
 * remains, Done records the final cabinet state, plays a closing sound and loads the next scene.
 * Update also drives a random eye-wink timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class ControllerDripEye : MonoBehaviour {

    public static ControllerDripEye instance;
    private string[] soundNameReagent = { "hp-29", "hp-30" };
    private string[] soundNameAerosol = { "hp-34","hp-35" };
    private string[] soundNameDone = { "hp-37","hp-38" };
    public List<GameObject> mocusActive;
    public Animator animBlot;
    public GameObject blot;
    public GameObject panelReagent;
    public GameObject panelAerosol;
    public GameObject bacteriumsBlock;
    public Animator eyeAnim;
    public GameObject[] reagents;
    public GameObject[] bacteriums;
    public GameObject[] mocus;
	public int counterBacterium;
	public bool isDone = false;
    public static int rndAerosol;
	public static bool isBlotDead = false;
	public bool isCotton = false;
    bool isSound = true;
    private int minWink = 5;
    private int maxWink = 10;
    private float eyeWinkTime;
    private float eyeWinkCounter;
    public static int countEase = 0;
    bool isOnePlay;
    private bool isMocuClear;
    public bool isCanReagentMove = false;

    void Awake()
    {
        isOnePlay = true;
        instance = this;
        // Integer Range excludes its maximum, so winks come every 5 to 9 seconds.
        eyeWinkTime = Random.Range(minWink,maxWink);
    }
    void Start()
    {
		SetMocus ();
        isCanReagentMove = true;
        // Panels sit 7.2 units right of the camera's left edge, so they follow the screen width.
        panelReagent.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 7.2f,panelReagent.transform.position.y);
        panelAerosol.transform.position = new Vector2(AnchorManager.instance.OrthographicBounds(Camera.main).min.x + 7.2f, panelAerosol.transform.position.y);
        // The static flag survives scene reloads, so it is cleared here before the round starts.
        isBlotDead = false;
        StartCoroutine(EyeWinkStart());
		// Range(1, 10) yields 1 to 9. Values 1 to 5 start a reagent round, and 6 to 9 start an
		// aerosol round.
		int rnd = Random.Range (1, 10);
		if (rnd > 0 && rnd <= 5) {
			panelReagent.SetActive (true);
			bacteriumsBlock.SetActive (true);
			panelAerosol.SetActive (false);
			blot.SetActive (false);
            AudioController.PlaySound(soundNameReagent, 0);
        }
		if (rnd > 5 && rnd <= 10) {
			panelReagent.SetActive (false);
			bacteriumsBlock.SetActive (false);
			panelAerosol.SetActive (true);
			blot.SetActive (true);
            rndAerosol = Random.Range(0, 3);
            AudioController.PlaySound(soundNameAerosol, 0);
        }
		
    }
    void Update()
    {
		if (Input.GetKeyDown (KeyCode.R)) {
			SceneLoader.Instance.SwitchToScene(Scenes.DripEyes, SceneLoader.TransitionMethod.Default, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
		}
        // Nothing in this class sets it true. It is reset right away so that BlotDead starts once
        // per signal.
        if (isBlotDead)
        {
            StartCoroutine(BlotDead());
            isBlotDead = false;
        }
        if (eyeWinkCounter < eyeWinkTime)
            eyeWinkCounter += Time.deltaTime;
        else
        {
            eyeWinkTime = Random.Range(minWink, maxWink);
            eyeWinkCounter = 0;
            StartCoroutine(Wink());
        }
        // isDone is first set by SetMocus, so the round ends as soon as every Mocu-tagged object
        // is gone. countEase is static and counts finishes across scene loads.
        if(isDone && GameObject.FindWithTag("Mocu") == null)
        {
            StartCoroutine(Done());
            isDone = false;
            countEase++;
        }
		// isOnePlay keeps DeleteReagents from starting more than once after every bacterium is
		// counted.
		if (reagents [0] != null && counterBacterium >= bacteriums.Length && isOnePlay) {
			StartCoroutine (DeleteReagents ());
			isOnePlay = false;
		}
    }

    IEnumerator DeleteReagents() {
        yield return new WaitForSeconds(1);
        isCotton = true;
        panelReagent.transform.DOMoveX(-10,1);
        yield return new WaitForSeconds(0.5f);
		UIDripEyesPause.instance.CottonBudsShow ();
        // isSound is shared with DeleteAerosol, so hp-31 plays at most once per load.
        if (isSound)
        {
            AudioController.PlaySound("hp-31");
            isSound = false;
        }
    }
	IEnumerator DeleteAerosol() {
		yield return new WaitForSeconds (0);
		isCotton = true;
		panelAerosol.transform.DOMoveX (-10, 1);
        Destroy(panelAerosol,1);
        yield return new WaitForSeconds (0.5f);
		UIDripEyesPause.instance.CottonBudsShow ();
        if (isSound)
        {
            AudioController.PlaySound("hp-31");
            isDone = true;
            isSound = false;
        }
    }
    IEnumerator Done()
    {
        isMocuClear = true;
        yield return new WaitForSeconds(1);
		BufferManager.SetVar (BufferManager.Vars.CabinetState, "Final");
		UIDripEyesPause.instance.CottonBudsHide ();
        yield return new WaitForSeconds(1);
        float delay = 0;
        // countEase is incremented right after this coroutine starts. On the first finish it reads
        // 1 and plays hp-33; on the second it reads 2 and plays a line from soundNameDone.
        if (countEase == 2)
        {
            delay = AudioController.PlaySound(soundNameDone,0);} else {delay = AudioController.PlaySound("hp-33");
        }
        eyeAnim.Play("EyeWell");
        yield return new WaitForSeconds(delay + 0.5f);
        SceneLoader.Instance.SwitchToScene(Scenes.EyesDilatorDelete, SceneLoader.TransitionMethod.Default, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }
	public IEnumerator StopFun(Animator anim) {
		yield return new WaitForSeconds (2);
		anim.SetBool ("isFun",false);
	}
	void SetMocus() {
		// Makes mocus.Length random draws and skips repeats, so between one and all of a non-empty
		// array become active.
		for (int i = 0; i < mocus.Length; i++) {
			int rnd = Random.Range (0, mocus.Length);
			if (!mocusActive.Contains (mocus [rnd])) {
				mocus [rnd].SetActive (true);
				mocusActive.Add (mocus [rnd]);
			}
		}
		isDone = true;
	}
    IEnumerator EyeWinkStart()
    {
        yield return new WaitForSeconds(0.5f);
        eyeAnim.SetBool("isStart",true);
        yield return new WaitForSeconds(0.1f);
        eyeAnim.SetBool("isStart", false);
    }
    IEnumerator Wink()
    {
		yield return new WaitForSeconds (0);
        eyeAnim.SetBool("isWink", true);
        yield return new WaitForSeconds(0.1f);
        eyeAnim.SetBool("isWink", false);
    }

	IEnumerator BlotDead(){
		yield return new WaitForSeconds (0);
			animBlot.Play ("BlotBurn");
			// Waiting one frame lets the animator enter BlotBurn, so the state length read next
			// belongs to that clip.
			yield return null;
			yield return new WaitForSeconds (animBlot.GetCurrentAnimatorStateInfo (0).length);
			Destroy (blot);
		StartCoroutine (DeleteAerosol());
		}

		public Vector2 GetMocusPos() {

			// Returns the origin when the list is empty or its first object has been destroyed.
			if (mocusActive.Count > 0 && mocusActive [0] != null) {
                return mocusActive[0].transform.position;
			}
			return new Vector2 (0,0);
		}
		public void DeleteMocus() {
            // RemoveAt throws on an empty list, so call this only after GetMocusPos found an
            // entry.
            mocusActive.RemoveAt (0);
		}
    public bool GetDone()
    {
        // Becomes true as soon as Done starts, before its delays and scene switch.
        return isMocuClear;
    }
}
