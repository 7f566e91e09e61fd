// Stand-in for what the Unity player does around the scripts (UnityEngine.Time and the frame loop), driven by
// the console host through EngineHost: frames of 1/60 s, input, scenes, and the lines the player would notice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		internal static double t, fixedAcc;
		internal static int frameCount;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time => (float)t;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	public static class EngineHost
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Print(string line) => Output(line);
		public static string DataPath = Directory.GetCurrentDirectory();
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool MobilePlatform;
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>One frame: Start, FixedUpdate steps, mouse messages, Update, coroutines, LateUpdate, OnGUI,
		/// then end-of-frame coroutines, due Destroys and a requested scene load.</summary>
		public static void Step()
		{
			const float dt = 1f / 60;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.t += Time.deltaTime;
			Input.NewFrame();
			Starts();
			for (Time.fixedAcc += Time.deltaTime; Time.fixedAcc >= Time.fixedDeltaTime; Time.fixedAcc -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics2D.Simulate();
				Time.deltaTime = dt * Time.timeScale;
			}
			Input.MouseMessages();
			Starts();
			Each("Update");
			Coroutine.Tick(false);
			Each("LateUpdate");
			Each("OnGUI");
			GUI.EndFrame();
			Coroutine.Tick(true);
			foreach (var d in Engine.doomed.ToArray())
				if (d.at <= Time.t) { Engine.doomed.Remove(d); Engine.DestroyNow(d.o); }
			SceneManager.LoadPending();
		}

		static void Starts()
		{
			foreach (var c in Engine.Comps())
				if (c.live && !c.started && !c.dead) { c.started = true; Engine.Send(c, "Start"); }
		}

		static void Each(string message)
		{
			foreach (var c in Engine.Comps()) if (c.live && c.started) Engine.Send(c, message);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds * 60 - 0.001); i > 0; i--) Step();
		}

		public static void SetMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
		public static void SetMouseButton(int button, bool down) { Input.Set(button, down); }
		public static void SetKey(KeyCode key, bool down) { Input.Set((int)key + 3, down); }
		/// <summary>Turns the mouse wheel; GetAxis("Mouse ScrollWheel") reports it next frame.</summary>
		public static void SetScroll(float delta) { Input.scrolled = delta; }

		public static void Quit()
		{
			foreach (var c in Engine.Comps().Where(c => c.awoke && !c.dead)) Engine.Send(c, "OnApplicationQuit");
		}
	}
}
