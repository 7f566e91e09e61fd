// EyesDilatorDelete: the open dilator comes off the eye onto the napkin, by a click (2+) or a drag (5+); then the win panel.
using UnityEngine;
using static Make;

static class EyesDilatorDeleteBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		DilatorDeleteController game = Go("DilatorDeleteController").AddComponent<DilatorDeleteController>();
		GameObject eye = Art("Eye", null, 2.5f, 0, 6, 4).gameObject;
		game.eyeAnimator = eye.AddComponent<Animator>();
		game.dilator = Art("DilatorOnEye", eye.transform, 0, 0, 5, 3).gameObject;
		game.panelDilator = Go("PanelDilator");
		GameObject napkin = Art("Serviette", game.panelDilator.transform, -5.5f, -2, 2.5f, 1.5f).gameObject;
		napkin.tag = "Serviete";
		napkin.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 1.5f);
		DilatorOpen open = EyesDilatorBuilder.Tool<DilatorOpen>("DilatorOpen", null, 2.5f, 0, 1.5f, 1.5f);
		open.nozzle = Go("DilatorOpenNozzle", open.transform, 0, -1).transform;
		open.point = napkin.transform;
		DaltonismBuilder.WinPanel(DaltonismBuilder.Prefabs());
	}
}
