// Daltonism: colour plates slide in one after another; the player clicks each symbol the voice asks for.
using UnityEngine;
using UnityEngine.Events;
using static Make;

static class DaltonismBuilder
{
	/// <summary>
	/// Four plates of three symbols each.
	/// </summary>
	static readonly string[][] plates = {
		new[] { "Circle", "Square", "Triangle" }, new[] { "Star", "Heart", "Moon" },
		new[] { "Apple", "House", "Car" }, new[] { "Fish", "Bird", "Flower" } };

	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		Transform prefabs = Prefabs();
		DaltonismController game = Go("DaltonismController").AddComponent<DaltonismController>();
		game.tables = new GameObject[plates.Length];
		for (int i = 0; i < plates.Length; i++) {
			SpriteRenderer plate = Art("DaltonismTable" + (i + 1), prefabs, 0, 0, 6, 6);
			plate.gameObject.AddComponent<Animator>();
			DaltonismTable table = plate.gameObject.AddComponent<DaltonismTable>();
			// The same array names both the symbols and their sounds.
			table.symbolsName = table.soundsName = plates[i];
			table.borders = new SpriteRenderer[3];
			for (int j = 0; j < 3; j++) {
				// The symbols sit at x −2, 0 and 2; the middle one is lower, at −1.5, and the
				// others are at 1.
				SpriteRenderer symbol = Art(plates[i][j], plate.transform, 2 * j - 2, j == 1 ? -1.5f : 1);
				// A polygon collider on each symbol, for clicks.
				symbol.gameObject.AddComponent<PolygonCollider2D>();
				// The border is a child of its symbol, centred on it and 1.2 units wide.
				table.borders[j] = Art("Border" + plates[i][j], symbol.transform, 0, 0, 1.2f, 1.2f);
			}
			game.tables[i] = plate.gameObject;
		}
		// The win panel is placed under the same inactive holder.
		WinPanel(prefabs);

		RectTransform canvas = NewCanvas("Canvas");
		UIPauseDaltonism pause = Go("UIPauseDaltonism", canvas).AddComponent<UIPauseDaltonism>();
		pause.btnPause = Btn("BtnPause", canvas, -45, -45, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = PausePanel(canvas, 45, pause.BtnResume, pause.BtnMainMenu);
	}

	/// <summary>The holder of the templates the code copies: inactive, so they stay asleep while their copies live.</summary>
	internal static Transform Prefabs()
	{
		// The blur-symbol scene builds its holder through this method as well.
		GameObject g = Go("Prefabs");
		g.SetActive(false);
		return g.transform;
	}

	internal static void WinPanel(Transform prefabs)
	{
		GameObject win = Art("PanelWin", prefabs, 0, 0, 8, 6).gameObject;
		win.AddComponent<Animator>();
		Go("ManagerWinLevel").AddComponent<ManagerWinLevel>().panel = win;
	}

	internal static RectTransform PausePanel(Transform canvas, float x, UnityAction resume, UnityAction menu)
	{
		// The buttons sit 100 pixels above and below the panel's centre; the caller picks x (45
		// here, −50 in the blur-symbol scene).
		RectTransform panel = Img("PanelPause", canvas, x, 0, 300, 600);
		Btn("BtnResume", panel, 0, 100, resume);
		Btn("BtnMainMenu", panel, 0, -100, menu);
		return panel;
	}
}
