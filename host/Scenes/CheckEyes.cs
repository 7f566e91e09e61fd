// CheckEyes: the dandruff on the lens, then the eyesight chart read row by row.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class CheckEyesBuilder
{
	/// <summary>
	/// Entry t pairs with symbols[t]; the text after "table_" names the table's button, so
	/// "table_4" gives "BtnTable4".
	/// </summary>
	static readonly string[] tableNames = { "table_1", "table_2", "table_4", "table_5", "table_6" };
	/// <summary>
	/// Six symbols per chart; rows take them cyclically, starting at their own row index.
	/// </summary>
	static readonly string[][] symbols = {
		new[] { "Car", "Star", "Duck", "House", "Fish", "Apple" },
		new[] { "Sh", "B", "M", "N", "K", "Y" },
		new[] { "RingUp", "RingDown", "RingLeft", "RingRight", "RingUpLeft", "RingDownRight" },
		new[] { "One", "Two", "Three", "Four", "Five", "Six" },
		new[] { "Cat", "Dog", "Pig", "Cow", "Bird", "Bee" } };

	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		GameObject table = Art("Table", null, 3, 0, 4, 6).gameObject;
		GameObject blue = Art("BlueBackground", null, 0, 0, 17.8f, 10).gameObject;
		GameObject monocle = Art("MonocleView", null, 0, 0, 17.8f, 10).gameObject;
		GameObject oculist = Go("Oculist", null, -5, -1.5f);
		Animator oculistAnim = oculist.AddComponent<Animator>();
		// This one Animator is also handed to the eyesight check and to MainManager.
		oculist.AddComponent<PeppaControllerCheckEyes>().anim = oculistAnim;

		// The dandruff: flakes the lens camera looks at, their return points and the napkin.
		Camera camDandruf = Go("DandrufCamera", null, 0, 0, -10).AddComponent<Camera>();
		camDandruf.orthographicSize = 1;
		// All six lens filters start disabled, and postEffectsList starts empty.
		foreach (MonoBehaviour m in new MonoBehaviour[] {
			camDandruf.gameObject.AddComponent<CameraFilterPack_Distortion_Water_Drop>(),
			camDandruf.gameObject.AddComponent<CameraFilterPack_Distortion_Lens>(),
			camDandruf.gameObject.AddComponent<CameraFilterPack_Blur_GaussianBlur>(),
			camDandruf.gameObject.AddComponent<CameraFilterPack_Pixelisation_OilPaint>(),
			camDandruf.gameObject.AddComponent<CameraFilterPack_Drawing_Manga_Color>(),
			camDandruf.gameObject.AddComponent<CameraFilterPack_Blur_Steam>() })
			m.enabled = false;
		GameObject plane = Go("PlaneCam");
		DandrufController dc = Go("DandrufController").AddComponent<DandrufController>();
		dc.camDandruf = camDandruf;
		dc.postEffectsList = new List<MonoBehaviour>();
		dc.planeCam = plane;
		dc.mesh = plane.AddComponent<MeshRenderer>();
		Serviette napkin = Art("Serviette", dc.transform, 0.1f, -2.5f, 2, 1).gameObject.AddComponent<Serviette>();
		dc.serviettes = new[] { napkin.transform };
		Dandruff first = null;
		for (int i = 0; i < 7; i++) {
			// i / 4 is integer division, so flakes 0–3 sit at y 1.5 with x 0 to 3, and flakes 4–6
			// sit at y 0 with x 0 to 2; each flake's return point is created at the same spot.
			float x = i % 4, y = 1.5f - i / 4 * 1.5f;
			GameObject f = Art("Dandruff" + (i + 1), dc.transform, x, y, 2.5f, 2.5f).gameObject;
			// The flakes are scaled to 0.2 and turned 90 degrees, so their 2.5-unit collider
			// covers about half a world unit.
			f.transform.localScale = new Vector3(0.2f, 0.2f, 1);
			f.transform.localEulerAngles = new Vector3(0, 0, 90);
			f.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 2.5f);
			f.AddComponent<Animator>();
			Dandruff d = f.AddComponent<Dandruff>();
			d.serviette = napkin;
			d.point = Go("Point" + (i + 1), dc.transform, x, y).transform;
			// The first flake is the one handed to the eyesight check and to UIManager.
			if (first == null) first = d;
		}

		CamEffects effects = Go("CamEffects").AddComponent<CamEffects>();
		effects.blur = Go("Blur", effects.transform);
		effects.border = Art("Border", effects.transform, 0, 0, 17.8f, 10);
		ControllerEyesightCheck check = Go("ControllerEyesightCheck").AddComponent<ControllerEyesightCheck>();
		check.oculistAnim = oculistAnim;
		check.tableContainer = table;
		// An empty array rather than null.
		check.tableList = new GameObject[0];
		check.camEffects = effects;
		check.dandruf = first;
		check.clickParticle = Go("ClickParticle").AddComponent<ParticleSystem>();

		// The prefabs, kept under an inactive holder: the charts have five rows of symbols, row r holding
		// r + 1 of them, smaller further down.
		Transform prefabs = Go("Prefabs").transform;
		// While the holder is inactive, the chart templates and the win panel under it never wake.
		prefabs.gameObject.SetActive(false);
		InstanceTable instance = Go("InstanceTable").AddComponent<InstanceTable>();
		instance.tablePoint = Go("TablePoint", null, 3, 0).transform;
		instance.tables = new GameObject[tableNames.Length];
		for (int t = 0; t < tableNames.Length; t++) {
			GameObject prefab = Art(tableNames[t], prefabs, 0, 0, 4, 6).gameObject;
			Table chart = prefab.AddComponent<Table>();
			Transform[][] rows = new Transform[5][];
			for (int r = 0; r < 5; r++) {
				// Row r has scale 1.2 − 0.2r (1.2, 1.0, 0.8, 0.6, 0.4), sits at y 2.4 − 1.1r and
				// holds r + 2 symbols. They are centred on the chart: in row 0, x = (i − 0.5) ·
				// 1.5 gives −0.75 and 0.75. Row 4 takes symbols 4, 5, 0, 1, 2, 3.
				float s = 1.2f - 0.2f * r;
				rows[r] = new Transform[r + 2];
				for (int i = 0; i < r + 2; i++) {
					string name = symbols[t][(r + i) % 6];
					SpriteRenderer sym = Art(name, prefab.transform, (i - (r + 1) / 2f) * (s + 0.3f), 2.4f - 1.1f * r, s, s);
					sym.gameObject.AddComponent<SoundSymbol>().nameSound = name;
					rows[r][i] = sym.transform;
				}
			}
			chart.row1 = rows[0]; chart.row2 = rows[1]; chart.row3 = rows[2]; chart.row4 = rows[3]; chart.row5 = rows[4];
			instance.tables[t] = prefab;
		}
		Art("Circle", null, 0, 0, 2, 2).gameObject.AddComponent<CircleRotation>().transform.localScale = Vector3.zero;
		ManagerWinLevel win = Go("ManagerWinLevel").AddComponent<ManagerWinLevel>();
		// The win panel lives under the inactive prefab holder too.
		win.panel = Go("WinPanel", prefabs);
		win.panel.AddComponent<Animator>();

		RectTransform canvas = NewCanvas("Canvas");
		UICheckEyesPause pause = Go("UICheckEyesPause", canvas).AddComponent<UICheckEyesPause>();
		// The same pause button is shared by the pause controller, the table selection and
		// UIManager.
		RectTransform btnPause = pause.btnPause = Btn("BtnPause", canvas, 750, -50, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = Img("PanelPause", canvas, 50, 0, 400, 600);
		Btn("BtnResume", pause.panelPause, 0, 100, pause.BtnResume);
		Btn("BtnMainMenu", pause.panelPause, 0, -100, pause.BtnMainMenu);

		UITableSelect select = Go("UITableSelect", canvas).AddComponent<UITableSelect>();
		select.btnPause = btnPause;
		RectTransform panelTable = select.panelTable = Img("PanelTable", canvas, 168, 500, 1200, 300);
		Button b = null;
		for (int t = 0; t < tableNames.Length; t++) {
			string name = tableNames[t];
			// After the loop, b holds the last button, the one for table_6, which the exclusive
			// chart below takes over.
			b = Plain("BtnTable" + name.Substring(6), panelTable, -480 + 240 * t, 0);
			// name is declared inside the loop, so each listener keeps its own table name.
			b.onClick.AddListener(() => select.GetTableName(name));
		}
		// The last chart is sold apart: locked until bought.
		ExclusiveTable exclusive = Go("ExclusiveTable", panelTable).AddComponent<ExclusiveTable>();
		exclusive.nameTable = "table_6";
		exclusive.price = 1;
		exclusive.btnTable = b;
		exclusive.img = exclusive.btnTable.GetComponent<Image>();
		exclusive.btnBuy = Btn("BtnBuyTable", panelTable, 480, -120, exclusive.BtnBuy).gameObject;
		Text price = Ui<Text>("LabelPrice", panelTable, 480, 120, 100, 40);
		// The label shows the price set just above.
		price.text = exclusive.price.ToString();
		exclusive.labelPrice = price.gameObject;
		exclusive.particlePurchase = Go("ParticlePurchase", panelTable).AddComponent<ParticleSystem>();
		// The table and symbol panels both start inactive.
		panelTable.gameObject.SetActive(false);

		SelectSymbolController ssc = Go("SelectSymbolController", canvas).AddComponent<SelectSymbolController>();
		RectTransform panelSymbol = select.panelSymbol = Img("PanelSymbol", canvas, 100, 0, 200, 1000);
		ssc.buttons = new Button[6];
		for (int i = 0; i < 6; i++) {
			// Six buttons from y 400 down to −400, 160 pixels apart; b is reused here.
			b = ssc.buttons[i] = Plain("BtnSymbol" + (i + 1), panelSymbol, 0, 400 - 160 * i);
			b.onClick.AddListener(b.gameObject.AddComponent<ButtonSymbol>().SetName);
		}
		panelSymbol.gameObject.SetActive(false);

		UIManager ui = Go("UIManager", canvas).AddComponent<UIManager>();
		ui.background = Ui<Image>("Background", canvas, 0, 0, 1920, 1080);
		ui.dandruf = first;
		ui.panelDandruf = Img("PanelDandruf", canvas, 47, 0, 200, 400);
		ui.panelTable = panelTable;
		ui.btnPause = btnPause;
		ui.stars = Img("Stars", canvas, -100, -40, 200, 60);
		ui.controller = check;

		MainManager main = Go("MainManager").AddComponent<MainManager>();
		main.table = table;
		main.blueBackground = blue;
		main.oculist = oculist;
		main.monocleView = monocle;
		main.anim = oculistAnim;
		main.uiTableSelect = select;
	}

	/// <summary>A button without the click sound: the method it calls plays one.</summary>
	static Button Plain(string name, Transform parent, float x, float y)
	{
		// Only an image and a Button, with no listener added here.
		return Img(name, parent, x, y).gameObject.AddComponent<Button>();
	}
}
