// WaitingRoom: five patients with their time cards, the clock, and the nurse who comes for one of them.
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class WaitingRoomBuilder
{
	/// <summary>
	/// Lift and OculistCabinet index this array too, so its order decides which art each slot gets
	/// there.
	/// </summary>
	public static readonly string[] Names = { "Cat", "Dog", "Fox", "Jiraffe", "Racoon" };

	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		WaitingRoomController room = Go("WaitingRoomController").AddComponent<WaitingRoomController>();
		// The clock is a TextMesh, but the controller keeps its GameObject.
		room.clockTime = Text("Clock", null, 0, 3.5f).gameObject;
		room.door = Art("Door", null, 7, -0.5f, 2, 4).gameObject;
		room.door.AddComponent<Animator>();
		// The nurse starts at x 8.76, to the right of the door at 7.
		room.nurse = Art("Nurse", null, 8.76f, -1, 1.5f, 3).gameObject;
		room.nurse.AddComponent<Animator>();
		room.circle = Art("Circle", null, 0, 0).gameObject;
		// All five patients share this single door point.
		Transform doorPoint = Go("PointDoors", null, 5.5f, -1.5f).transform;

		RectTransform canvas = NewCanvas("Canvas");
		UIWaitingRoom ui = Go("UIWaitingRoom", canvas).AddComponent<UIWaitingRoom>();
		ui.panelTime = Img("PanelTime", canvas, 0, -450, 1000, 120);
		room.patients = new GameObject[5];
		room.txtTime = new TextMesh[5];
		room.txtTimeUI = new Text[5];
		for (int i = 0; i < 5; i++) {
			// x = -7 + 2.4 * i puts the patients at -7, -4.6, -2.2, 0.2 and 2.6.
			GameObject p = Art(Names[i], null, -7 + 2.4f * i, -1.5f, 1.2f, 2).gameObject;
			p.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 2);
			p.AddComponent<Animator>();
			WaitingRoomPatients wp = p.AddComponent<WaitingRoomPatients>();
			// The card's TextMesh goes into room.txtTime[i], and its GameObject goes to the
			// patient.
			wp.txtTime = (room.txtTime[i] = Text("Card" + Names[i], p.transform, 0, 1.3f)).gameObject;
			wp.pointsDoors = doorPoint;
			wp.layerName = "Canvas";
			wp.layerOrder = 2;
			room.patients[i] = p;
			// The UI times sit at x = -400 + 200 * i, from -400 to 400, inside the 1000-wide time
			// panel.
			room.txtTimeUI[i] = Ui<Text>("Time" + i, ui.panelTime, -400 + 200 * i, 0);
		}
		// PatientWaiting stands at x -8.5, left of the first patient. Its five copies are all
		// placed at its origin.
		PatientWaiting waiting = Go("PatientWaiting", null, -8.5f, -1.5f).AddComponent<PatientWaiting>();
		waiting.patients = new GameObject[5];
		for (int i = 0; i < 5; i++)
			waiting.patients[i] = Art(Names[i], waiting.transform, 0, 0, 1.2f, 2).gameObject;

		UIPauseWaitingRoom pause = Go("UIPauseWaitingRoom", canvas).AddComponent<UIPauseWaitingRoom>();
		pause.btnPause = Btn("BtnPause", canvas, -45, -45, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = Img("PanelPause", canvas, 0, 45, 600, 200);
		Btn("BtnResume", pause.panelPause, 100, 0, pause.BtnResume);
		Btn("BtnMainMenu", pause.panelPause, -100, 0, pause.BtnMainMenu);
	}

	static TextMesh Text(string name, Transform parent, float x, float y)
	{
		// Callers take .gameObject from the returned TextMesh when they need the object.
		GameObject g = Go(name, parent, x, y);
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<TextMesh>();
	}
}
