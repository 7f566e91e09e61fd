// CyberneticEye: the view through the cyber lens, a blur and a colour slider, the colour buttons and the patient.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Make;

static class CyberneticEyeBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Camera cam = Cam(0, 0, 5);
		CyberneticEyeController eye = Go("CyberneticEyeController").AddComponent<CyberneticEyeController>();
		// The blur and the colour filter both sit on the main camera.
		eye.blur = cam.gameObject.AddComponent<Blur>();
		eye.color = cam.gameObject.AddComponent<CameraFilterPack_Color_RGB>();
		// Two halves, each 8.9 wide and centred at ±4.45, cover the 17.8-unit view.
		eye.backgroundPanel = new[] { Art("BackgroundLeft", null, -4.45f, 0, 8.9f, 10), Art("BackgroundRight", null, 4.45f, 0, 8.9f, 10) };
		eye.mesh = Go("LensMesh").AddComponent<MeshRenderer>();
		eye.cyberLensAnim = Go("CyberLens").AddComponent<Animator>();
		eye.circleEye = Art("CircleEye", null, 0, 0, 2, 2).transform;
		Go("Pointer", null, 0, 1).AddComponent<Pointer>();
		PlayerCyberLense player = Art("Player", null, 5, -2, 3, 5).gameObject.AddComponent<PlayerCyberLense>();
		player.animPeppa = player.gameObject.AddComponent<Animator>();
		// The same off-screen win panel, at x 100, as the lens-choice scene.
		ChooiceContactLensesBuilder.WinPanel();

		RectTransform canvas = NewCanvas("Canvas");
		canvas.gameObject.AddComponent<Animator>();
		UICyberneticEye ui = Go("UICyberneticEye", canvas).AddComponent<UICyberneticEye>();
		ui.canvasMain = canvas.gameObject;
		ui.canvasCircleEye1 = Ui("CanvasCircleEye1", canvas).gameObject;
		ui.canvasCircleEye2 = Ui("CanvasCircleEye2", canvas).gameObject;
		ui.canvasCircleEye1.AddComponent<Animator>();
		ui.canvasCircleEye2.AddComponent<Animator>();
		ui.circle = Img("Circle", ui.canvasCircleEye2.transform, 0, 0, 200, 200);
		Btn("BtnRed", canvas, 800, 300, ui.BtnRed);
		Btn("BtnBlue", canvas, 800, 100, ui.BtnBlue);
		Btn("BtnGreen", canvas, 800, -100, ui.BtnGreen);
		Btn("BtnBlack", canvas, 800, -300, ui.BtnBlack);
		// The marks are added in place to the controller's own lists.
		eye.sliderBlur = SliderWithMarks("SliderBlur", canvas, -50, eye.listSpriteBlur);
		eye.sliderColor = SliderWithMarks("SliderColor", canvas, -100, eye.listSpriteColor);

		UIPauseCybernetic pause = Go("UIPause", canvas).AddComponent<UIPauseCybernetic>();
		pause.btnPause = Btn("BtnPause", canvas, -30, -30, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = Img("PanelPause", canvas, 0, 45, 300, 200);
		Btn("BtnResume", pause.panelPause, -60, 0, pause.BtnResume);
		Btn("BtnMainMenu", pause.panelPause, 60, 0, pause.BtnMainMenu);
	}

	/// <summary>A whole-number slider over five settings, a mark at each that turns red, green or white.</summary>
	static RectTransform SliderWithMarks(string name, Transform canvas, float x, System.Collections.Generic.List<Image> marks)
	{
		RectTransform r = Ui(name, canvas, x, 0, 60, 500);
		// The minimum stays 0, so the range is 0 to 4, one value per mark.
		r.gameObject.AddComponent<Slider>().maxValue = 4;
		for (int i = 0; i < 5; i++)
			marks.Add(Ui<Image>(name + "Mark" + i, r, 40, 100 * i - 200, 20, 20));
		return r;
	}
}
