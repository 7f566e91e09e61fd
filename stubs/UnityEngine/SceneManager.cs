// Stand-in for Unity's scene management (UnityEngine.SceneManagement): one scene at a time, built by the code
// the host registered under its name (the stand-in for the scene file), loaded at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
		public bool isLoaded => name == SceneManager.active;
	}

	public static class SceneManager
	{
		internal static string active = "";
		static string pending;
		static AsyncOperation op;

		public static int sceneCount => 1;
		public static Scene GetActiveScene() => new Scene(active);
		public static Scene GetSceneAt(int index) => GetActiveScene();
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Request(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) =>
			Request(sceneName) ? op = new AsyncOperation() : null;

		static bool Request(string name)
		{
			if (!EngineHost.scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			pending = name;
			op = null;
			return true;
		}

		/// <summary>End of frame: the scene's objects go (not DontDestroyOnLoad ones), the new one is built and woken.</summary>
		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			var done = op;
			pending = null;
			foreach (var g in Engine.all.ToArray())
				if (g.tr.par == null && g.scn == active) Engine.DestroyNow(g);
			active = name;
			Engine.building = true;
			try { EngineHost.scenes[name](); }
			catch (Exception x) { Engine.Error(x); }
			finally { Engine.building = false; }
			EngineHost.Print("[scene] " + name + " loaded");
			Engine.WakeAll();
			if (done != null) done.isDone = true;
		}
	}
}
