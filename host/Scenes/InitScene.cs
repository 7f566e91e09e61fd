// InitScene: the boot scene with the objects that live across scenes.
using FenveFen;
using RateMePlugin;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class InitSceneBuilder
{
	/// <summary>The host's --speed: the developer's speed control dropped into the first scene.</summary>
	public static float? Speed;

	public static void Build()
	{
		// Cam puts the camera at z -10 with the MainCamera tag; size 5 means the view is 10 units
		// tall.
		Cam(0, 0, 5);

		GameObject loader = Go("SceneLoader");
		// The fade image lives on its own canvas under the loader object, so it travels with the
		// loader. SceneLoader is handed the image's object, not the Image itself.
		Image fade = Ui<Image>("FadeScreen", NewCanvas("FadeCanvas", loader.transform));
		fade.color = new Color(0, 0, 0);
		// The image is black but the CanvasGroup alpha of 0 keeps it invisible, so the boot scene
		// starts uncovered.
		fade.gameObject.AddComponent<CanvasGroup>().alpha = 0;
		loader.AddComponent<SceneLoader>().fadeScreen = fade.gameObject;

		Go("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		Go("AdsManager").AddComponent<AdsManager>();
		Go("AdEventsListener").AddComponent<AdEventsListener>();
		GameObject google = Go("ManagerGoogle");
		google.AddComponent<ManagerGoogle>();
		// BillingManager does not keep itself across scenes: it shares ManagerGoogle's object, which does.
		google.AddComponent<BillingManager>();

		GameObject rate = Go("RateMeModule");
		// The five clips are loaded by name from Resources through Make.Clip; a name with no
		// matching resource leaves that field null.
		RateMeModule module = rate.AddComponent<RateMeModule>();
		module.snd_en = Clip("rate_me_en");
		module.snd_fr = Clip("rate_me_fr");
		module.snd_pt = Clip("rate_me_pt");
		module.snd_ru = Clip("rate_me_ru");
		module.snd_sp = Clip("rate_me_sp");
		// The panel matches the 1920x1080 canvas and starts inactive, so the prompt shows only
		// once something activates module.rate_me_panel.
		RectTransform panel = Ui("RateMePanel", NewCanvas("RateMeCanvas", rate.transform), 0, 0, 1920, 1080);
		panel.gameObject.AddComponent<PanelScript>();
		panel.gameObject.SetActive(false);
		module.rate_me_panel = panel.gameObject;
		RectTransform dialogue = Img("Dialogue", panel, 0, 0, 900, 600);
		for (int i = 1; i <= 5; i++)
			Ui<StarScript>("Star" + i, dialogue, 150 * i - 450, 50).positive = i >= 4;
		Ui<RateButtonScript>("RateButton", dialogue, 0, -200, 300, 100);
		Img("CloseButton", dialogue, 400, 250).gameObject.AddComponent<CloseButton>();
		Ui<TextScript>("Text", dialogue, 0, 200, 800, 100);

		GameObject ui = Go("UIController");
		ui.AddComponent<UIController>();
		// DifficultyController is a child of the UIController object and starts at difficulty 1.
		Go("DifficultyController", ui.transform).AddComponent<DifficultyController>().difficulty = 1;
		Go("ManagerMiniGame").AddComponent<ManagerMiniGame>();
		Go("ManagerRewardedVideo").AddComponent<ManagerRewardedVideo>();
		Go("KeyListener").AddComponent<KeyListener>();
		Go("ScreenShotTaker").AddComponent<ScreenShotTaker>();
		GameObject plashka = Go("Plashka_Controller");
		// Set writes the field named "Plashka" by reflection, private fields included. If no field
		// has that name, GetField returns null and SetValue throws. The 50-high bar is centred at
		// y -500 on the 1080-high canvas.
		Set(plashka.AddComponent<Plashka_Controller>(), "Plashka", Ui<Image>("Plashka", NewCanvas("PlashkaCanvas", plashka.transform), 0, -500, 320, 50));
		// When Speed is null, no ManagerSpeedGame object is made at all.
		if (Speed != null)
			Go("ManagerSpeedGame").AddComponent<ManagerSpeedGame>().speedValue = Speed.Value;
	}
}
