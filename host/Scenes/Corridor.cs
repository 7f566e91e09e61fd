// Corridor: the hero walks a scrolling corridor in three lanes, checks patients on the way and takes the lift.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

static class CorridorBuilder
{
	/// <summary>
	/// Tiles 12 units wide, placed at x 0, 12 and 24, meet edge to edge.
	/// </summary>
	const float TileWidth = 12;
	// The y of lanes 1 (bottom) to 3 (along the wall with the doors), indexed by lane number.
	static readonly float[] Lanes = { 0, -3, -1.3f, 0.4f };

	public static void Build()
	{
		EscapeToMenu();
		Camera cam = Cam(0, 0, 5);
		// z −20 replaces the camera position set by Cam and matches the z of every CamPositions
		// entry.
		cam.transform.position = new Vector3(0, 0, -20);
		cam.gameObject.AddComponent<CameraAspectBehaviour>();
		Corridor c = Go("Corridor").AddComponent<Corridor>();
		c.ScrollingSpeed = 2;
		c.DistanceToComplete = 100;
		c.SpawningRate = 3;
		c.LeftOffset = -15;
		c.WrapOverLap = 0.02f;
		c.LineCoordinates = Lanes;
		// Four entries, the same count as Lanes.
		c.CamPositions = new[] { new Vector3(0, 0, -20), new Vector3(-3, -1.5f, -20), new Vector3(-3, -1, -20), new Vector3(-3, 0, -20) };

		c.ScrollingElements = new List<ScrollingElement>();
		// Each of the three floor tiles has one door, at local x −3.
		for (int i = 0; i < 3; i++)
			c.ScrollingElements.Add(Tile("Tile" + i, TileWidth * i, -3, 3));
		// Corridor stops the lift tile at x 2.7 and walks the hero to (2.044, 2.662) or (4.81, 2.54): the lifts stand there.
		ScrollingElement lift = Tile("LiftTile", 1000);
		c.ScrollingElements.Add(lift);
		// Local offsets from the lift tile: with the tile stopped at x 2.7, the left lift stands
		// at 2.7 − 0.656 = 2.044 and the right one at 2.7 + 2.11 = 4.81.
		c.LiftAnimatorLeft = Art("LiftLeft", lift.transform, -0.656f, 2.662f, 1.5f, 2.5f).gameObject.AddComponent<Animator>();
		c.LiftAnimatorRight = Art("LiftRight", lift.transform, 2.11f, 2.54f, 1.5f, 2.5f).gameObject.AddComponent<Animator>();
		c.LiftWaitingPoint = Go("LiftWaitingPoint", lift.transform, 0.73f, 1).transform;
		c.LiftEnteredPoint = Go("LiftEnteredPoint", lift.transform, 0.73f, 2.6f).transform;
		// Between the lanes, for UnderCheck; open doors close at DoorCloser, past the hero.
		Line("line_1", -2.15f);
		Line("line_2", -0.45f);
		Go("DoorCloser", null, -10, 2.6f).AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 2);

		Transform pool = c.ObstaclesContainer = Go("Obstacles").transform;
		// Six pooled patients; the standing one has speed 0.
		Patient("Walker1", pool, ObsType.Walking, 1.5f, false);
		Patient("Walker2", pool, ObsType.Walking, 1, true);
		Patient("Walker3", pool, ObsType.Walking, 0.8f, true);
		Patient("Standing1", pool, ObsType.Standing, 0, false);
		Patient("Crutch1", pool, ObsType.Crutch, 0.7f, false);
		Patient("Crutch2", pool, ObsType.Crutch, 0.7f, false);
		c.StaticObstaclesContainer = Go("StaticObstacles").transform;
		for (int i = 1; i <= 5; i++) {
			// Five trolleys, inactive, with lane y values like the patients.
			GameObject s = Body("Trolley" + i, c.StaticObstaclesContainer, "StaticObstacle");
			s.AddComponent<StaticObstacle>().StartYCoordinates = Lanes;
			s.SetActive(false);
		}

		GameObject hero = Body("Peppa", null, "Player");
		// The hero starts in lane 1.
		hero.transform.position = new Vector3(-5, Lanes[1]);
		Animator anim = hero.AddComponent<Animator>();
		anim.AddBehaviour("Hit", new HitStop());
		hero.AddComponent<PappasBodyDetector>();
		c.Peppa = hero.AddComponent<PeppasControllerCorridor>();
		c.Peppa.PositionController = hero.transform;
		c.Peppa.AnimController = anim;

		RectTransform canvas = NewCanvas("Canvas");
		// Scaling by 10/1080 makes the 1080-pixel-high layout ten world units tall, the height
		// seen by a camera of size 5.
		canvas.localScale = Vector3.one * (10 / 1080f);
		c.ProgressBar = Ui<Image>("ProgressBar", canvas, 0, 480, 600, 30);
		c.HeadIndicator = Img("HeadIndicator", canvas, -300, 480, 60, 60);
		c.Finish = Img("Finish", canvas, 300, 480, 60, 60);
		c.Health = new Image[3];
		// The three health icons also serve as the pholendoscope's target points.
		RectTransform[] points = new RectTransform[3];
		for (int i = 0; i < 3; i++)
			c.Health[i] = (points[i] = Img("Health" + i, canvas, -850 + 90 * i, 470, 80, 80)).GetComponent<Image>();
		Pholendoscope ph = Art("Pholendoscope", null, -5, Lanes[1], 1, 1).gameObject.AddComponent<Pholendoscope>();
		// The pholendoscope starts at zero scale.
		ph.transform.localScale = Vector3.zero;
		ph.pointsPholendoscope = points;
		ph.particleMove = Go("ParticleMove", ph.transform).AddComponent<ParticleSystem>();
		ph.particlesBurn = Go("ParticlesBurn", ph.transform).AddComponent<ParticleSystem>();

		UIController2 ui = Go("UIController2", canvas).AddComponent<UIController2>();
		ui.PauseButton = Btn("BtnPause", canvas, -60, -60, ui.BtnPause).GetComponent<RectTransform>();
		ui.ResumeButton = Btn("BtnResume", canvas, 470, 0, ui.BtnResume).GetComponent<RectTransform>();
		ui.MainMenuButton = Btn("BtnMainMenu", canvas, -470, 0, ui.BtnMainMenu).GetComponent<RectTransform>();
		// One button fills both SkipButton and btnSkip.
		ui.SkipButton = ui.btnSkip = Btn("BtnSkip", canvas, 150, 0, ui.BtnSkip).GetComponent<RectTransform>();
		Go("InputController").AddComponent<InputController>();
		c.Fader = Ui<Image>("Fader", canvas, 0, 0, 1920, 1080);
		// The fader starts as fully transparent black.
		c.Fader.color = new Color(0, 0, 0, 0);
	}

	/// <summary>A floor tile with its doors (each a spawning point) and seated patients.</summary>
	static ScrollingElement Tile(string name, float x, params float[] doors)
	{
		GameObject t = Art(name, null, x, 0, TileWidth, 10).gameObject;
		// Every tile gets a Rigidbody2D.
		t.AddComponent<Rigidbody2D>();
		ScrollingElement e = t.AddComponent<ScrollingElement>();
		e.SpawningPoints = new Transform[doors.Length];
		e.Patients = new GameObject[doors.Length];
		for (int i = 0; i < doors.Length; i++) {
			Animator door = Art(name + "Door" + i, t.transform, doors[i], 3.2f, 1.2f, 2).gameObject.AddComponent<Animator>();
			// The door trigger and the spawn point both sit 0.6 below the door.
			GameObject trigger = Go("DoorTrigger", door.transform, 0, -0.6f);
			trigger.AddComponent<BoxCollider2D>();
			trigger.AddComponent<DoorState>();
			e.SpawningPoints[i] = Go("SpawnPoint", door.transform, 0, -0.6f).transform;
			// The door sits at local y 3.2 on its tile, so Lanes[3] − 3.2 = −2.8 puts the leaf at
			// tile y 0.4, on lane 3.
			GameObject leaf = Go("DoorLeaf", door.transform, 0.6f, Lanes[3] - 3.2f);
			leaf.tag = "Door";
			leaf.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1);
			leaf.SetActive(false);
			DoorClip clip = door.gameObject.AddComponent<DoorClip>();
			clip.door = door;
			clip.leaf = leaf;
			// The seated patient sits 1.5 to the right of its door.
			e.Patients[i] = Art(name + "Seated" + i, t.transform, doors[i] + 1.5f, 2.2f, 1, 1.5f).gameObject;
		}
		return e;
	}

	static void Line(string name, float y)
	{
		// A thin horizontal collider, 200 units wide, at height y.
		Go(name, null, 0, y).AddComponent<BoxCollider2D>().size = new Vector2(200, 0.1f);
	}

	/// <summary>A sprite with a one-unit box collider and a body, as the obstacles and the hero have.</summary>
	static GameObject Body(string name, Transform parent, string tag)
	{
		GameObject g = Art(name, parent, 0, 0, 1, 1.8f).gameObject;
		g.tag = tag;
		// The collider, 0.8 by 1, is smaller than the 1-by-1.8 sprite.
		g.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1);
		g.AddComponent<Rigidbody2D>();
		return g;
	}

	/// <summary>A pooled patient (inactive): the body detector checks and steps aside, the foot detector reads lane lines.</summary>
	static void Patient(string name, Transform pool, ObsType type, float speed, bool facingRight)
	{
		GameObject g = Body(name, pool, "Obstacle");
		Obstacle o = g.AddComponent<Obstacle>();
		o.type = type;
		o.Speed = speed;
		o.isFacingRight = facingRight;
		o.StartYCoordinates = Lanes;
		// Two child colliders: MainBody repeats the body's size, and UnderCheck is a small box.
		GameObject body = Go("MainBody", g.transform);
		body.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1);
		body.AddComponent<MainBodyDetector>();
		GameObject feet = Go("UnderCheck", g.transform);
		feet.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.2f);
		feet.AddComponent<UnderCheck>();
		// Pooled patients start inactive.
		g.SetActive(false);
	}

	/// <summary>Stands in for the door's opening clip: the open leaf, tagged Door, is out while IsOpened is set.</summary>
	class DoorClip : MonoBehaviour
	{
		public Animator door;
		public GameObject leaf;
		/// <summary>
		/// Runs every frame, so the leaf follows IsOpened one frame at a time.
		/// </summary>
		void Update() { leaf.SetActive(door.GetBool("IsOpened")); }
	}
}
