/*
 * Handles removing the dilator. Start plays an opening clip that alternates between visits through
 * the static counterEye. Setting isClose hides the dilator object on the next frame.
 * EyeAnimRevertPlay plays the eye-opening animation with its sound.
 */
using DG.Tweening;
using UnityEngine;

public class DilatorDeleteController : MonoBehaviour {
	public static DilatorDeleteController instance;

	public GameObject panelDilator;

	public GameObject dilator;

	public bool isClose;

	public Animator eyeAnimator;

	private string[] sound = new string[2]
	{
		"hp-55",
		"hp-56"
	};

	/// <summary>
	/// Being static, this value survives scene reloads, which is what lets Start alternate between
	/// visits.
	/// </summary>
	public static int counterEye;

	private void Awake()
	{
		instance = this;
    }

    private void Start()
    {
        Debug.LogError("DilatorDeleteController Started");
        // On the first visit the counter goes from 0 to 1 and the array call is used. On the next
        // visit hp-56 plays and the counter returns to 0.
        if (counterEye < 1)
        {
            AudioController.PlaySound(sound, 0);
            counterEye++;
        }
        else
        {
            AudioController.PlaySound("hp-56");
            counterEye = 0;
        }
    }

    public void EyeAnimRevertPlay()
    {
        eyeAnimator.Play("diltorDelete");
        AudioController.PlaySound("Razkrivayt glaz");
    }

    private void Update()
	{
		if (isClose)
		{
			dilator.SetActive(false);
			isClose = false;
		}
	}
}
