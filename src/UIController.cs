/*
 * Persistent singleton that offers tween helpers for UI transforms and holds a pause flag shared
 * by the pause screens.
 */
using UnityEngine;
using DG.Tweening;
using FenveFen;

public class UIController : MonoBehaviour {

    public static UIController instance;

    public bool isPause;

    void Awake()
    {
        instance = this;
        // Keeps this object across scene switches; each later Awake overwrites instance with the
        // newest one.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Scale(RectTransform rect, float scale, float time)
    {
        rect.DOScale(scale, time).SetUpdate(true).SetEase(Ease.OutQuint);
    }

    public void Move(RectTransform rect, Vector2 pos, float time)
    {
        // SetUpdate(true) runs the tween on unscaled time, so it still animates while
        // Time.timeScale is 0.
        rect.DOAnchorPos(pos,time,false).SetUpdate(true);
    }

    public void BackToMainMenu()
    {
        Time.timeScale = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu);
    }
}
