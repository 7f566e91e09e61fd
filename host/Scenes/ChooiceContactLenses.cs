// ChooiceContactLenses: glasses and lenses on a panel at the left, the patient at the right, the lens-set and buy panels.
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class ChooiceContactLensesBuilder
{
	public static void Build()
	{
		EscapeToMenu();
		Cam(0, 0, 5);
		Art("Background", null, 0, 0, 17.8f, 10);
		Go("AnchorManager").AddComponent<AnchorManager>();
		GlassController glasses = Go("GlassController").AddComponent<GlassController>();

		// The patients wait inactive; GlassController wakes the one named "<PatientType>Lense". Their collider lies
		// in front (lower z) of the items, so the item's own raycast finds the patient under it.
		string[] types = { "Cat", "Dog", "Fox", "Jiraffe", "Racoon" };
		glasses.patients = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++) {
			GameObject p = glasses.patients[i] = Go(types[i] + "Lense", null, 3, -0.5f, -1);
			p.tag = "Patient";
			p.AddComponent<BoxCollider2D>().size = new Vector2(3, 5);
			Art("Body", p.transform, 0, 0, 3, 5);
			PatientChooiceLense wear = p.AddComponent<PatientChooiceLense>();
			wear.glass = Worn("Glass", p.transform);
			wear.lense = Worn("Lense", p.transform);
			wear.cyberLens = Worn("CyberLens", p.transform);
			p.SetActive(false);
		}

		// The items: glasses, lenses and last the cyber lens, each with its home point on the panel.
		GameObject panel = glasses.panelGlass = Go("PanelGlass", null, -7, 0);
		Art("PanelBack", panel.transform, 0, 0, 2.5f, 9.5f);
		(string name, string tag, Color color)[] items = {
			("GlassRed", "Untagged", Color.red), ("GlassBlue", "Untagged", Color.blue),
			("LenseGreen", "Lense", Color.green), ("LenseYellow", "Lense", Color.yellow), ("LenseCyber", "CyberLens", Color.white) };
		glasses.glass = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++) {
			float y = 3.6f - 1.8f * i, scale = items[i].tag == "Untagged" ? 0.3f : 0.4f;
			Transform point = Go(items[i].name + "Point", panel.transform, 0, y).transform;
			SpriteRenderer s = Art(items[i].name, panel.transform, 0, y, 4, 3);
			s.color = items[i].color;
			s.gameObject.tag = items[i].tag;
			s.transform.localScale = new Vector3(scale, scale, 1);
			s.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(4, 3);
			s.gameObject.AddComponent<Lense>().point = point;
			glasses.glass[i] = s.gameObject;
		}
		WinPanel();

		RectTransform canvas = NewCanvas("Canvas");
		Go("UIChooiceContactLens", canvas).AddComponent<UIChooiceContactLens>();
		UIPauseChooiceContactLense pause = Go("UIPause", canvas).AddComponent<UIPauseChooiceContactLense>();
		pause.btnPause = Btn("BtnPause", canvas, -50, 50, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = Img("PanelPause", canvas, 130, 60, 200, 300);
		Btn("BtnResume", pause.panelPause, 0, 60, pause.BtnResume);
		Btn("BtnMainMenu", pause.panelPause, 0, -60, pause.BtnMainMenu);

		UIBuyController buy = Go("UIBuyController", canvas).AddComponent<UIBuyController>();
		buy.panelBuy = Img("PanelBuy", canvas, 0, 0, 800, 500);
		buy.panelBuy.localScale = Vector3.zero;
		Btn("BtnBuy", buy.panelBuy, 0, -150, buy.BtnBuy);
		Btn("BtnClose", buy.panelBuy, 350, 200, buy.BtnClose);

		UILock locks = Go("UILock", canvas).AddComponent<UILock>();
		locks.panelStar = Img("PanelStar", canvas, -100, -40, 200, 80);
		locks.stars = Ui<Text>("Stars", locks.panelStar);
		locks.panelLense = Img("PanelLense", canvas, 50, 0, 100, 600);
		Btn("BtnLockLense", locks.panelLense, 0, 100, () => locks.BtnLock("Lense"));
		Btn("BtnLockLenseExclusive", locks.panelLense, 0, -100, () => locks.BtnLock("LenseExclusive"));
		locks.panelUnlock = Img("PanelUnlock", canvas, 0, -350, 600, 300);
		Btn("BtnBuyLense", locks.panelUnlock, 0, 0, () => locks.BtnBuyLense(10));
		Btn("BtnBackLense", locks.panelUnlock, 250, 100, locks.BtnBack);
		locks.panelUnlockExclusive = Img("PanelUnlockExclusive", canvas, 0, -350, 600, 300);
		Btn("BtnBuyLenseExclusive", locks.panelUnlockExclusive, 0, 0, () => locks.BtnBuyLenseExclusive(20));
		Btn("BtnBackLenseExclusive", locks.panelUnlockExclusive, 250, 100, locks.BtnBack);
	}

	/// <summary>What the patient wears: hidden until an item reaches the face.</summary>
	static GameObject Worn(string name, Transform patient)
	{
		GameObject g = Art(name, patient, 0, 1.5f, 2, 1).gameObject;
		g.SetActive(false);
		return g;
	}

	/// <summary>The win panel the manager copies: a prefab kept off-screen.</summary>
	public static void WinPanel()
	{
		GameObject win = Go("PanelWin", null, 100, 0);
		win.AddComponent<Animator>();
		Go("ManagerWinLevel").AddComponent<ManagerWinLevel>().panel = win;
	}
}
