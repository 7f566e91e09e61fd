/*
 * Runs the eyesight-check scene. SetTable shows the table container and whichever table objects
 * are named after the given type. Setting isPanelChooice makes the next Update start Pointer,
 * which waits one second before raising the oculist's pointer animation and playing a voice clip.
 * DandrufHide shrinks the dandruf object over half a second, turns the camera effects off, and
 * plays a clip after a further pause.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ControllerEyesightCheck : MonoBehaviour {
	public Animator oculistAnim;

	public GameObject tableContainer;

	public GameObject[] tableList;

	public CamEffects camEffects;

	public Dandruff dandruf;

	public ParticleSystem clickParticle;

	public bool isPanelChooice;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
		}
		if (isPanelChooice)
		{
			StartCoroutine(Pointer());
			// Clearing the flag in the same frame keeps Pointer from being started again on every
			// later frame.
			isPanelChooice = false;
		}
	}

	public void SetTable(string type)
	{
		tableContainer.SetActive(true);
		// Tables are matched by GameObject name. Tables that don't match are left as they are, so
		// tables switched on by earlier calls stay on.
		for (int i = 0; i < tableList.Length; i++)
		{
			if (tableList[i].name == type)
			{
				tableList[i].SetActive(true);
			}
		}
	}

	private IEnumerator DandrufHide()
	{
		yield return new WaitForSeconds(2f);
		dandruf.transform.DOScale(new Vector2(0f, 0f), 0.5f);
		yield return new WaitForSeconds(0.5f);
		camEffects.EffectsOf();
		yield return new WaitForSeconds(1.5f);
		AudioController.PlaySound("hp-14");
	}

	private IEnumerator Pointer()
	{
		yield return new WaitForSeconds(1f);
		oculistAnim.SetBool("isPointer1", true);
		AudioController.PlaySound("hp-15");
	}
}
