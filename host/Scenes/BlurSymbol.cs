// BlurSymbol: a symbol on the TV blurs more and more; the player picks it among three buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Make;

static class BlurSymbolBuilder
{
	static readonly string[] symbols = { "Apple", "Ball", "Car", "Duck", "Fish", "House" };

	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		Art("TV", null, 0, 1, 6, 4);
		// The buttons' controller wakes first: the game's controller fills its buttons in its own Awake.
		RectTransform canvas = NewCanvas("Canvas");
		UIBlurSymbolController ui = Go("UIBlurSymbolController", canvas).AddComponent<UIBlurSymbolController>();
		RectTransform panel = Ui("PanelSymbol", canvas, 0, -380, 900, 250);
		ui.panelAnimator = panel.gameObject.AddComponent<Animator>();
		ui.btn = new Button[3];
		for (int i = 0; i < 3; i++) {
			ButtonSymbolBlur b = Img("BtnSymbol" + (i + 1), panel, 300 * i - 300, 0, 200, 200).gameObject.AddComponent<ButtonSymbolBlur>();
			(ui.btn[i] = b.gameObject.AddComponent<Button>()).onClick.AddListener(b.SetName);
		}
		UIBlurSymbolPause pause = Go("UIBlurSymbolPause", canvas).AddComponent<UIBlurSymbolPause>();
		pause.btnPause = Btn("BtnPause", canvas, 45, -45, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = DaltonismBuilder.PausePanel(canvas, -50, pause.BtnResume, pause.BtnMainMenu);

		// The TV's own camera looks at the symbols, away from the room, through the blur effect.
		GameObject tv = Go("TVCamera", null, 100, 0, -10);
		BlurSymbolController game = Go("BlurSymbolController").AddComponent<BlurSymbolController>();
		game.tvCamera = tv.AddComponent<Camera>();
		game.tvCamera.orthographicSize = 2;
		game.blur = tv.AddComponent<Blur>();
		game.activeSymbol = new List<GameObject>();
		game.symbol = new GameObject[symbols.Length];
		for (int i = 0; i < symbols.Length; i++) {
			game.symbol[i] = Art(symbols[i], null, 100, 0, 3, 3).gameObject;
			game.symbol[i].AddComponent<SoundSymbol>().nameSound = symbols[i];
		}
		DaltonismBuilder.WinPanel(DaltonismBuilder.Prefabs());
	}
}
