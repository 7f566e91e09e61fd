// OculistCabinet: the doctor's desk; a patient comes in for a mini-game, and comes back after it wearing what was chosen.
using System.Collections.Generic;
using UnityEngine;
using static Make;

static class OculistCabinetBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		OculistCabinetController cabinet = Go("OculistCabinetController").AddComponent<OculistCabinetController>();
		// The doctor and the pens are children of the controller's object, so they move with it.
		GameObject doctor = Art("Doctor", cabinet.transform, 4, -1, 2, 4).gameObject;
		cabinet.doctorAnim = doctor.AddComponent<Animator>();
		// The table pen and the hand pen both start hidden. The hand pen is a child of the doctor
		// at x -0.8, so it moves with her.
		cabinet.TablePen = Art("TablePen", cabinet.transform, 2.5f, -1.8f, 0.6f, 0.1f).gameObject;
		cabinet.TablePen.SetActive(false);
		// Window is an empty object at (6, 3) with no renderer.
		Go("Window", cabinet.transform, 6, 3);
		cabinet.HandPen = Art("HandPen", doctor.transform, -0.8f, 0, 0.6f, 0.1f).gameObject;
		cabinet.HandPen.SetActive(false);
		// The doctor's eyes follow the hand pen's transform.
		cabinet.PeppasEyes = Eyes(doctor.transform, 1.5f, cabinet.HandPen.transform);

		cabinet.Doors = Art("Door", null, -7, 0, 2, 4).transform;
		cabinet.doorAnim = cabinet.Doors.gameObject.AddComponent<Animator>();
		// Patients walk from x -7, the door's x, to x 0.
		cabinet.PatientsStartPosition = -7;
		cabinet.PatientsFinishPosition = 0;
		cabinet.Patients = Go("Patients").transform;
		// One patient is made per name, in Names order, each starting at the door's x and
		// inactive.
		foreach (string name in WaitingRoomBuilder.Names) {
			GameObject p = Go(name, cabinet.Patients, -7, -1.5f);
			Go("Head", p.transform, 0, 1.5f);
			p.AddComponent<Animator>();
			Patient patient = p.AddComponent<Patient>();
			// Each patient's eyes follow the doctor.
			patient.Eyes = Eyes(p.transform, 1.5f, doctor.transform);
			patient.HalfUP = Art("HalfUp", p.transform, 0, 0.5f, 1.2f, 1);
			patient.HalfDown = Art("HalfDown", p.transform, 0, -0.5f, 1.2f, 1);
			// Glass, lens and cyber lens sit at the eyes' height of 1.5, and all three start
			// hidden.
			patient.glass = Art("Glass", p.transform, 0, 1.5f, 1, 0.4f).gameObject;
			patient.lense = Art("Lense", p.transform, 0, 1.5f, 0.6f, 0.3f).gameObject;
			patient.cyberLens = Art("CyberLens", p.transform, 0, 1.5f, 0.6f, 0.3f).gameObject;
			patient.glass.SetActive(false);
			patient.lense.SetActive(false);
			patient.cyberLens.SetActive(false);
			p.SetActive(false);
		}

		GameObject monitor = Art("Monitor", null, 6.5f, 1, 2, 1.5f).gameObject;
		// The collider matches the monitor's 2 by 1.5 art, so a click anywhere on it hits.
		monitor.AddComponent<BoxCollider2D>().size = new Vector2(2, 1.5f);
		monitor.AddComponent<Monitor>();

		RectTransform canvas = NewCanvas("Canvas");
		UIPauseOculistCabinet pause = Go("UIPauseOculistCabinet", canvas).AddComponent<UIPauseOculistCabinet>();
		// The pause button's anchored position is (-45, -45), and its panel sits at (0, 45).
		pause.btnPause = Btn("BtnPause", canvas, -45, -45, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = Img("PanelPause", canvas, 0, 45, 600, 200);
		Btn("BtnResume", pause.panelPause, 100, 0, pause.BtnResume);
		Btn("BtnMainMenu", pause.panelPause, -100, 0, pause.BtnMainMenu);
	}

	/// <summary>A pair of eyes whose pupils follow a target.</summary>
	static EYES Eyes(Transform head, float y, Transform target)
	{
		EYES eyes = Go("Eyes", head, 0, y).AddComponent<EYES>();
		// Unlike the main menu's eyes, the reference point here is the eyes object itself, not a
		// child.
		eyes.reference = eyes.transform;
		eyes.target = target;
		// Pupils sit 0.2 to each side, closer than the main menu's 0.3; the order is right pupil,
		// left pupil, then the right and left Align objects.
		eyes.Pupils = new List<Transform> {
			Go("PupilR", eyes.transform, 0.2f, 0).transform, Go("PupilL", eyes.transform, -0.2f, 0).transform,
			Go("AlignR", eyes.transform, 0.2f, 0).transform, Go("AlignL", eyes.transform, -0.2f, 0).transform };
		return eyes;
	}
}
