/*
 * Sets up the dilator step. Start moves the dilator panel 7 units in from the view's left edge and
 * plays a voice clip. EyeDilator and panelDilatorHide play the eye animation and slide the panel
 * to x -10. Setting isDone makes Update start Done, which waits one second and loads the DripEyes
 * scene. The flag is cleared at once, so each setting starts only one load.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class DilatorController : MonoBehaviour {
	public static DilatorController instance;

	public GameObject panelDilator;

	public Animator eyeAnim;

	public bool isDone;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		panelDilator.transform.position = new Vector2(OrthographicBounds(Camera.main).min.x + 7f, panelDilator.transform.position.y);
		AudioController.PlaySound("hp-53");
	}

	private void Update()
	{
		if (isDone)
		{
			StartCoroutine(Done());
			isDone = false;
		}
	}

	public void EyeDilator()
	{
		eyeAnim.Play("Dilator");
	}

	public void panelDilatorHide()
	{
		panelDilator.transform.DOMoveX(-10f, 1f);
	}

	public Bounds OrthographicBounds(Camera camera)
	{
		// The view width is the height times the screen aspect, centred on the camera. min.x is
		// therefore the visible left edge.
		float screenAspect = (float)Screen.width / Screen.height;
		float cameraHeight = camera.orthographicSize * 2f;
		return new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0f));
	}

	private IEnumerator Done()
	{
		yield return new WaitForSeconds(1f);
		FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.DripEyes, FenveFen.SceneLoader.TransitionMethod.Default);
	}
}
