// Cabinet: the doctor at her desk takes a call and runs off to the corridor or the lift.
using UnityEngine;
using static Make;

static class CabinetBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Animator cam = Cam(0, 0, 5).gameObject.AddComponent<Animator>();
		Art("Background", null, 0, 0, 17.8f, 10);
		GameObject doctor = Go("Peppa", null, 2, -1);
		doctor.AddComponent<Animator>();
		PeppasController peppa = doctor.AddComponent<PeppasController>();
		peppa.camerasAnimator = cam;
		GameObject phone = Art("Phone", null, 4, 0.5f).gameObject;
		peppa.phonesAnimator = phone.AddComponent<Animator>();
		peppa.phoneHide = phone;
		peppa.caseHide = Art("Case", null, 3, -2).gameObject;

		RectTransform canvas = NewCanvas("Canvas");
		UICabinet ui = Go("UICabinet", canvas).AddComponent<UICabinet>();
		ui.btnSkip = Btn("BtnSkip", canvas, 150, 0, ui.BtnSkip).GetComponent<RectTransform>();
	}
}
