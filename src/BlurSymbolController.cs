/*
 * Runs a symbol-recognition round. A random subset of symbols is chosen, one is shown under blur,
 * and the answer buttons get the subset's names and sprites. CheckName tints the camera green or
 * red and lifts the blur, then a coroutine plays the symbol's sound and starts the next round.
 * FixedUpdate eases the blur and, after enough correct answers, shows the win panel and loads the
 * cabinet scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

public class BlurSymbolController : MonoBehaviour {

	public static BlurSymbolController instance;
	public List<GameObject> activeSymbol;
	public GameObject[] symbol;
	public string nameSymbol;
	public UnityStandardAssets.ImageEffects.Blur blur;
	public Camera tvCamera;
	public int amountActiveSymbol = 3;
	public int maxAmountSymbol = 4;
	private int index;
	private bool isBlurEnable;
	private bool isBlurDisable;
	private bool isTouchOne = true;
	private int counterCorrectlySymbol;
	private bool isDone;

	void Awake() {
		instance = this;
		RefreshSymbols ();
	}

	void Start () {
		
	}

	void SetActiveSymbol() {
		if (activeSymbol.Count != 0) {
			activeSymbol.Clear ();
		}
		for (int i = 0; i < amountActiveSymbol; i++) {
			activeSymbol.Add (UniqueSymbol ());
		}
	}
	/// <summary>
	/// Redraws until it hits a symbol not yet in activeSymbol, so symbol must hold at least
	/// amountActiveSymbol distinct entries for this to return.
	/// </summary>
	GameObject UniqueSymbol() {
		GameObject sym = symbol [Random.Range (0, symbol.Length)];		
		if (!activeSymbol.Contains (sym)) {
			return sym;
		}
		return UniqueSymbol ();
	}
	public void SetBtn(Button[] btn){
		for (int i = 0; i < btn.Length; i++) {
			// Button i is bound to activeSymbol[i], so there must be no more buttons than active
			// symbols.
			btn [i].GetComponent<ButtonSymbolBlur> ().nameSymbol = activeSymbol [i].name;
			btn [i].GetComponent<Image> ().sprite = activeSymbol [i].GetComponent<SpriteRenderer> ().sprite;
		}
	}
	void SetSymbol() {
		// index is kept so that SymbolNameSound later plays the sound of this same symbol.
		index = Random.Range (0, activeSymbol.Count);
		nameSymbol = activeSymbol [index].name;
		for (int i = 0; i < symbol.Length; i++) {
			if(symbol[i].name == nameSymbol){
				symbol [i].SetActive (true);
			}else{
				symbol [i].SetActive (false);
			}
		}
	}
	void RefreshSymbols() {
		SetActiveSymbol ();
		SetSymbol ();

		SetBtn (UIBlurSymbolController.instanc.btn);
		BackColor ();
		isBlurDisable = false;
		isBlurEnable = true;

	}
	public void CheckName(string name){
		// isTouchOne blocks further answers until SymbolNameSound has set up the next round.
		if (isTouchOne) {
			float delay = 0;
			AudioController.PlaySound ("knopka");
			if (name == nameSymbol) {
				//СПРАВЖНЯ - правильная
				AudioController.Release(true);
				// The value returned by PlaySound is used as the wait before the symbol's own
				// sound.
				delay = AudioController.PlaySound ("hp-16");
				Correctly ();
			} else {
				Incorrectly ();
				AudioController.Release(true);
				delay =AudioController.PlaySound ("hp-19");
			}
			StartCoroutine (SymbolNameSound (delay));
			isBlurDisable = true;
			isBlurEnable = false;
			EventManager.TriggerEvent (MyEventType.EVENT_ON_PANELSYMBOL_HIDE,new Message());
			isTouchOne = false;
		}
	}
	public void Correctly() {
		tvCamera.DOColor(Color.green,1);
		counterCorrectlySymbol++;
	}
	public void Incorrectly() {
		tvCamera.DOColor(Color.red,1);
	}
	public void BackColor() {
		tvCamera.DOColor(Color.white, 1);
	}
	void SetBlur(int iterations){
		// The lerped value is clamped to 6, then truncated. At a 0.02 s step t is 0.04, so rising
		// from 0 gives 1.2, stored as 1, and climbs to 6. Falling, 6 gives 5.76, stored as 5.
		blur.iterations = (int)Mathf.Clamp (Mathf.Lerp (blur.iterations, iterations, (2 * Time.fixedDeltaTime)), 0f, 6f);
	}

	void Update () {
		
	}

	void FixedUpdate() {
		if (isBlurDisable) {
			SetBlur (0);
		}
		if (isBlurEnable) {
			SetBlur (30);
		}
		// isDone lets Done start only once when the correct count reaches maxAmountSymbol.
		if (counterCorrectlySymbol >= maxAmountSymbol && !isDone) {
			StartCoroutine (Done ());
			isDone = true;
		}
	}

	IEnumerator SymbolNameSound(float delay) {
		yield return new WaitForSeconds (delay);
		delay = AudioController.PlaySound (activeSymbol [index].GetComponent<SoundSymbol> ().nameSound);
		yield return new WaitForSeconds (delay+0.5f);
		EventManager.TriggerEvent (MyEventType.EVENT_ON_PANELSYMBOL_SHOW, new Message ());
		isBlurDisable = false;
		isBlurEnable = true;
		BackColor ();
		yield return new WaitForSeconds (1f);
		// The new set is drawn after the one-second pause, once the blur is back on and the tint
		// is reset.
		SetActiveSymbol ();
		SetSymbol ();
		SetBtn (UIBlurSymbolController.instanc.btn);
		isTouchOne = true;
	}
	IEnumerator Done() {
		float delay = AudioController.GetSoundsEndTime();
		yield return new WaitForSeconds (delay);
		delay = AudioController.PlaySound ("hp-18");
		ManagerWinLevel.instance.PanelShow ();
		yield return new WaitForSeconds (delay);
		SceneLoader.Instance.SwitchToScene (Scenes.OculistCabinet, SceneLoader.TransitionMethod.Default, -1, UnityEngine.SceneManagement.LoadSceneMode.Single);
	}
}
