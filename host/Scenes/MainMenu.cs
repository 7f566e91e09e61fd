// MainMenu: the surgery's door, the doctor at her desk, the menu and the settings.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class MainMenuBuilder
{
	public static void Build()
	{
		// The camera is centred at x -3 with size 3, so the visible y range is -3 to 3.
		Cam(-3, 0, 3);
		Art("Background", null, 0, 0, 17.8f, 10);
		MainMenuController intro = Go("MainMenuController").AddComponent<MainMenuController>();
		// The door and the patient share x -4.5, and the patient stands one unit lower.
		intro.doorAnim = Go("Door", null, -4.5f, -0.5f).AddComponent<Animator>();
		intro.patient = Go("Patient", null, -4.5f, -1.5f);
		intro.patient.AddComponent<Animator>();
		GameObject doctor = Go("Doctor", null, 2.5f, -1.5f);
		intro.doctorAnim = doctor.AddComponent<Animator>();
		// At y 7 the name starts above the view, which reaches only y 3.
		intro.nameEyeDoctor = Go("NameEyeDoctor", null, 0, 7);
		// The pointer at y -3.5 sits just below the view; the doctor's eyes take it as their
		// target.
		intro.pointer = Go("Pointer", null, 0, -3.5f);
		EYES eyes = Go("Eyes", doctor.transform, 0, 1.5f).AddComponent<EYES>();
		// The reference point is a child at the eyes' own origin.
		eyes.reference = Go("EyesCenter", eyes.transform).transform;
		eyes.target = intro.pointer.transform;
		// The pupils list holds the right pupil, the left pupil, then the right and left Align
		// objects at the same offsets of plus and minus 0.3.
		eyes.Pupils = new List<Transform> {
			Go("PupilR", eyes.transform, 0.3f, 0).transform, Go("PupilL", eyes.transform, -0.3f, 0).transform,
			Go("AlignR", eyes.transform, 0.3f, 0).transform, Go("AlignL", eyes.transform, -0.3f, 0).transform };

		RectTransform canvas = NewCanvas("Canvas");
		UIMainMenu ui = Go("UIMainMenu", canvas).AddComponent<UIMainMenu>();
		MainMenu menu = Go("MainMenu", canvas).AddComponent<MainMenu>();
		SceneSkipManager skip = Go("SceneSkipManager", canvas).AddComponent<SceneSkipManager>();
		Cheat cheat = Go("Cheat", canvas).AddComponent<Cheat>();
		Label("GameLabel", canvas, LanguageText.AliasNames.game_label, 0, 450);

		ui.btnPause = Btn("BtnPause", canvas, 880, 460, ui.BtnPause).GetComponent<RectTransform>();
		ui.btnDifficulty2 = Btn("BtnDifficulty2", canvas, -150, 25, ui.Difficulty2).GetComponent<RectTransform>();
		ui.btnDifficulty5 = Btn("BtnDifficulty5", canvas, 150, 25, ui.Difficulty5).GetComponent<RectTransform>();
		// The chained assignment gives one settings panel to both UIMainMenu and MainMenu.
		RectTransform settings = ui.panelSettings = menu.panelSettings = Img("PanelSettings", canvas, -700, -75, 600, 400);
		Btn("BtnClearSave", settings, -150, 0, ui.ClearSave);
		// The reset-progress listener belongs to SceneSkipManager, not to UIMainMenu.
		Btn("BtnResetProgress", settings, 150, 0, skip.ResetProgress);
		ui.panelPromo = Img("PanelPromo", canvas, 50, 50, 400, 300);
		Label("MoreGamesText", ui.panelPromo, LanguageText.AliasNames.more_games_btn);
		RectTransform games = Ui("PanelMiniGames", canvas, 0, -420, 1200, 120);
		// The six mini-game buttons run from x -500 to 500, 200 apart, across the 1200-wide strip
		// near the canvas bottom.
		Btn("BtnEyesTest", games, -500, 0, ui.btnEyesTest);
		Btn("BtnDripEye", games, -300, 0, ui.btnDripEye);
		Btn("BtnChooseLens", games, -100, 0, ui.btnChooseLens);
		Btn("BtnDaltonism", games, 100, 0, ui.btnDaltonism);
		Btn("BtnCyberLens", games, 300, 0, ui.CyberLens);
		Btn("BtnBlurSymbol", games, 500, 0, ui.BlurSymbol);

		menu.btnPlay = Btn("BtnPlay", canvas, 0, 0, menu.BtnPlay).GetComponent<RectTransform>();
		Label("PlayText", menu.btnPlay, LanguageText.AliasNames.play_btn);
		// menu.btnPause holds the settings button at the top left (-880, 460), opposite
		// ui.btnPause at the top right.
		menu.btnPause = Btn("BtnSettings", canvas, -880, 460, menu.BtnPause).GetComponent<RectTransform>();
		Btn("BtnUp", canvas, -900, 0, cheat.BtnUp);
		Btn("BtnDown", canvas, -900, -200, cheat.BtnDown);

		// The language list: a button that slides the list out, the list a ScrollRect of LangToggles.
		RectTransform lang = ui.panelLang = menu.panelLang = Ui("PanelLang", canvas, -75, -200, 150, 150);
		// The slider is 450 tall inside a 150-tall panel; slide_direction (0, 1) points it upward.
		SlidingPanel sliding = Ui<SlidingPanel>("LangSlider", lang, 0, 0, 150, 450);
		sliding.slide_direction = new Vector2(0, 1);
		// The arrow image is a child of the BtnLang button, whose click calls ShowMenu; the
		// arrow's RectTransform becomes the Rotator.
		sliding.Rotator = Img("Arrow", Btn("BtnLang", lang, 0, 0, sliding.ShowMenu).transform, 0, 0, 40, 40);
		ScrollRect scroll = Ui<ScrollRect>("LangScroll", sliding.transform, 0, 0, 150, 450);
		scroll.content = Ui("Content", scroll.transform, 0, 0, 150, 600);
		// Because i++ is applied after use, the first language goes at y 0, the second at -100,
		// and so on, in the order Enum.GetValues returns them.
		int i = 0;
		foreach (Languages.Language l in Enum.GetValues(typeof(Languages.Language))) {
			RectTransform t = Img("Lang" + l, scroll.content, 0, -100 * i++);
			// Each entry gets a Toggle, the click sound and a LangToggle that holds its language.
			t.gameObject.AddComponent<Toggle>();
			t.gameObject.AddComponent<ButtonClickSound>();
			t.gameObject.AddComponent<LangToggle>().lang = l;
		}
	}
}
