// Lift: the ride up with other passengers, then the doors open on the corridor and the hero walks to the cabinet.
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class LiftBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		// The camera is centred on x -4.5, the lift background's x. Size 3.5 gives a 7-unit-tall
		// view, the background's height.
		Cam(-4.5f, 0, 3.5f);
		Lift lift = Go("Lift").AddComponent<Lift>();
		lift.liftRoom = Go("LiftRoom");
		Art("LiftBackground", lift.liftRoom.transform, -4.5f, 0, 10, 7);
		lift.StageIndicator = Art("StageIndicator", lift.liftRoom.transform, -5.417f, 1.62f, 0.3f, 0.3f).transform;
		lift.DoorIndicator = Art("DoorIndicator", lift.liftRoom.transform, -4.079f, -1.5f, 0.3f, 0.3f).transform;
		// The passengers' parent sits at (-6, -1) inside the lift room.
		LiftPatients passengers = Go("LiftPatients", lift.liftRoom.transform, -6, -1).AddComponent<LiftPatients>();
		passengers.patients = new GameObject[6];
		for (int i = 0; i < 6; i++)
			passengers.patients[i] = Art(i < 5 ? WaitingRoomBuilder.Names[i] : "Passenger", passengers.transform, 0, 0, 1.2f, 2).gameObject;

		lift.corridor = Go("Corridor");
		lift.LiftAnimator = Art("LiftDoors", lift.corridor.transform, -1, 1.5f, 2, 3).gameObject.AddComponent<Animator>();
		lift.DoorAnimator = Art("CabinetDoor", lift.corridor.transform, 4, 1.5f, 2, 3).gameObject.AddComponent<Animator>();
		// The corridor starts hidden, so the lift room is what the camera shows first.
		lift.corridor.SetActive(false);

		// The hero starts at x -1, the lift doors' x in the corridor.
		GameObject hero = Go("Peppa", null, -1, 0.8f);
		Art("Body", hero.transform, 0, 0, 1, 2);
		hero.AddComponent<Animator>();
		hero.AddComponent<PeppasControllerCorridor>();
		hero.AddComponent<PeppasLiftController>();
		hero.AddComponent<WalkSteps>();
		lift.Peppa = hero.transform;
		lift.Shadow = Art("Shadow", hero.transform, 0, -1, 1, 0.3f);
		lift.PepasPath = new[] { new Vector3(0, 0.5f), new Vector3(2, 0.3f), new Vector3(3.5f, 0.8f), new Vector3(4, 1.2f) };

		RectTransform canvas = NewCanvas("Canvas");
		lift.FadeImage = Ui<Image>("FadeImage", canvas, 0, 0, 1920, 1080);
		// The fade image fills the canvas, black with alpha 0, so it is invisible at the start.
		lift.FadeImage.color = new Color(0, 0, 0, 0);
		UIController2 ui = Go("UIController2", canvas).AddComponent<UIController2>();
		ui.PauseButton = Btn("BtnPause", canvas, 100, -100, ui.BtnPause).GetComponent<RectTransform>();
		ui.ResumeButton = Btn("BtnResume", canvas, 470, 0, ui.BtnResume).GetComponent<RectTransform>();
		ui.MainMenuButton = Btn("BtnMainMenu", canvas, -470, 0, ui.BtnMainMenu).GetComponent<RectTransform>();
		// SkipButton and btnSkip hold the same RectTransform.
		ui.SkipButton = ui.btnSkip = Btn("BtnSkip", canvas, 150, 0, ui.BtnSkip).GetComponent<RectTransform>();
	}

	/// <summary>The walk clip's events: a step at each quarter and three quarters of the clip.</summary>
	class WalkSteps : MonoBehaviour
	{
		/// <summary>
		/// last is the previous frame's t; a step fires when the whole part of t grows.
		/// </summary>
		float last;

		void Update()
		{
			AnimatorStateInfo s = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			// t = normalizedTime * 2 + 0.5 reaches 1 at 0.25, 2 at 0.75 and 3 at 1.25, so its
			// whole part rises at each quarter and three quarters of every loop. Outside Walk, t
			// is 0, which resets last for the next walk.
			float t = s.IsName("Walk") ? s.normalizedTime * 2 + 0.5f : 0;
			// A jump past two boundaries in one frame, such as t going from 0.9 to 2.1, still
			// gives only one Step.
			if ((int)t > (int)last) GetComponent<PeppasLiftController>().Step();
			last = t;
		}
	}
}
