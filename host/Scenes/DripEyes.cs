// DripEyes: a reagent round (drops on the bacteria of each colour) or an aerosol round (spray the blot),
// then cotton buds wipe the mucus off the eye.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class DripEyesBuilder
{
	static readonly string[] colours = { "Red", "Blue", "Green" };

	public static void Build()
	{
		EscapeToMenu();
		// Half-width 7.47 at 16:9: the panels' x from ControllerDripEye.Start is the -0.27 that the pause's resume sends them back to.
		Cam(0, 0, 4.2f);
		Art("Background", null, 0, 0, 15, 8.4f);
		Go("AnchorManager").AddComponent<AnchorManager>();
		ControllerDripEye game = Go("ControllerDripEye").AddComponent<ControllerDripEye>();
		GameObject eye = Art("Eye", null, 1.5f, 0, 9, 6).gameObject;
		game.eyeAnim = eye.AddComponent<Animator>();
		game.mocusActive = new List<GameObject>();
		game.mocus = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			SpriteRenderer m = Art("Mocu" + (i + 1), null, 2.7f * i - 1.2f, i == 1 ? -3.3f : -3, 1.2f, 1.2f);
			m.transform.position += new Vector3(0, 0, -1);
			m.tag = "Mocu";
			m.gameObject.AddComponent<CircleCollider2D>().radius = 0.6f;
			m.gameObject.SetActive(false);
			game.mocus[i] = m.gameObject;
		}

		// The reagent round: three bacteria of each colour and three droppers on their panel.
		game.bacteriumsBlock = Go("BacteriumsBlock", null, 1.5f, 0.3f);
		BacteriumsManager bacteria = Go("BacteriumsManager").AddComponent<BacteriumsManager>();
		List<GameObject>[] lists = { bacteria.redBacteriums = new List<GameObject>(), bacteria.blueBacteriums = new List<GameObject>(),
			bacteria.greenBacteriums = new List<GameObject>() };
		game.bacteriums = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			int c = (i + i / 3) % 3;
			GameObject b = Art("Bacterium" + colours[c] + (i / 3 + 1), game.bacteriumsBlock.transform, 1.5f * (i % 3) - 1.5f, 1.3f - 1.3f * (i / 3), 0.9f, 0.9f).gameObject;
			b.tag = "Bacterium" + colours[c];
			b.AddComponent<Animator>();
			b.AddComponent<Rigidbody2D>();
			b.AddComponent<CircleCollider2D>().radius = 0.45f;
			// Rigidbody2D here has no drag: a small push keeps the drift to a wiggle.
			b.AddComponent<Bacterium>().speed = 0.0001f;
			lists[c].Add(b);
			game.bacteriums[i] = b;
		}
		game.panelReagent = Go("PanelReagent");
		ReagentsManager reagents = Go("ReagentsManager").AddComponent<ReagentsManager>();
		reagents.particlePoint = Go("ParticlePoint").AddComponent<ParticleSystem>();
		reagents.reagents = new List<GameObject>();
		reagents.trays = new List<GameObject>();
		reagents.activeReagentTag = "BacteriumRed";
		game.reagents = new GameObject[3];
		Transform panel = game.panelReagent.transform;
		for (int i = 0; i < 3; i++) {
			// Far apart: a dragged dropper's tip swings up and left and must not pass over another dropper.
			float y = 2.8f - 2.8f * i;
			GameObject tray = Art("TrayReagent" + colours[i], panel, -5.2f, y, 1, 1.8f).gameObject;
			tray.SetActive(i == 0);
			Reagent r = EyesDilatorBuilder.Tool<Reagent>("Reagent" + colours[i], panel, -5.2f, y, 0.5f, 1.4f);
			r.tag = "Bacterium" + colours[i];
			r.name = (Reagent.NameReagent)(2 - i);
			r.dripEye = game;
			r.tray = tray;
			// Tilted 130 degrees over a bacterium (ReagentsManager.Pos), this tip is on it.
			r.nozzle = Go("Reagent" + colours[i] + "Nozzle", r.transform, 0, 0.85f).transform;
			r.point = Go("Reagent" + colours[i] + "Point", panel, -5.2f, y).transform;
			reagents.reagents.Add(r.gameObject);
			reagents.trays.Add(tray);
			game.reagents[i] = r.gameObject;
		}

		// The aerosol round: the blot and three cans, one of them (ControllerDripEye.rndAerosol) the right one.
		game.blot = Art("Blot", null, 1.5f, 0.3f, 4, 4).gameObject;
		game.blot.tag = "Blot";
		game.blot.AddComponent<CircleCollider2D>().radius = 2;
		Blot blot = game.blot.AddComponent<Blot>();
		blot.anim = game.animBlot = game.blot.AddComponent<Animator>();
		blot.point = game.blot.transform;
		Image circle = Ui<Image>("CircleBar", NewCanvas("CircleCanvas"), 0, 0, 1, 1);
		circle.fillAmount = 0;
		game.panelAerosol = Go("PanelAerosol");
		for (int i = 0; i < 3; i++) {
			Aerosol a = EyesDilatorBuilder.Tool<Aerosol>("Aerosol" + i, game.panelAerosol.transform, -5.2f, 2.4f - 2.4f * i, 0.8f, 1.6f);
			a.aerosolNumber = i;
			a.gameObject.AddComponent<Animator>();
			a.circleBar = circle;
			a.aerosolParticle = Go("AerosolParticle" + i, a.transform, 1, -1).AddComponent<ParticleSystem>();
			// The can hangs up and left of the finger (Aerosol.OnMouseDrag): its nozzle is under the finger.
			a.nozzle = Go("Aerosol" + i + "Nozzle", a.transform, 1, -1).transform;
			a.point = Go("Aerosol" + i + "Point", game.panelAerosol.transform, -5.2f, 2.4f - 2.4f * i).transform;
		}

		// The cotton buds: their panel waits off-screen (x -4) until CottonBudsShow brings it to 0.
		GameObject buds = Go("PanelCottonBuds", null, -4);
		for (int i = 0; i < 3; i++) {
			Stick s = EyesDilatorBuilder.Tool<Stick>("Stick" + (i + 1), buds.transform, -4.5f, 2 - 2 * i, 0.4f, 1.6f);
			s.gameObject.AddComponent<Animator>();
			// The bud's tip is its pivot; the mucus lies in front (z -1), so the tip's raycast finds it.
			s.nozzle = s.transform;
			s.point = Go("Stick" + (i + 1) + "Point", buds.transform, -4.5f, 2 - 2 * i).transform;
		}

		RectTransform canvas = NewCanvas("Canvas");
		UIDripEyesPause pause = Go("UIDripEyesPause", canvas).AddComponent<UIDripEyesPause>();
		pause.btnPause = Btn("BtnPause", canvas, -50, -50, pause.BtnPause).GetComponent<RectTransform>();
		pause.panelPause = DaltonismBuilder.PausePanel(canvas, 50, pause.BtnResume, pause.BtnMainMenu);
		pause.panelAerosol = game.panelAerosol;
		pause.panelReagent = game.panelReagent;
		pause.panelCottonBuds = buds;
	}
}
