// EyesDilator: the dilator waits on a panel at the left; a click (2+) or its nozzle dragged onto the eye (5+) opens the eye.
using UnityEngine;
using static Make;

static class EyesDilatorBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		GameObject eye = Art("Eye", null, 2.5f, 0, 6, 4).gameObject;
		eye.tag = "Eye";
		eye.AddComponent<CircleCollider2D>().radius = 2;
		DilatorController game = Go("DilatorController").AddComponent<DilatorController>();
		game.eyeAnim = eye.AddComponent<Animator>();
		game.panelDilator = Go("PanelDilator");
		Dilator dilator = Tool<Dilator>("Dilator", game.panelDilator.transform, -5, 0, 1.6f, 1.6f);
		dilator.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		dilator.nozzle = Go("DilatorNozzle", dilator.transform, 1, -1).transform;
		dilator.point = Go("DilatorPoint", game.panelDilator.transform, -5, 0).transform;
	}

	/// <summary>A tool the player clicks or drags: art with a box collider of the given size.</summary>
	internal static T Tool<T>(string name, Transform parent, float x, float y, float w, float h) where T : Component
	{
		GameObject g = Art(name, parent, x, y, w, h).gameObject;
		g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return g.AddComponent<T>();
	}
}
