// Stand-in for Unity's audio (UnityEngine.AudioSource, AudioClip). Nothing is heard: a source keeps its
// play position on unscaled time, as audio does, and a clip that starts playing is printed as "[sound] NAME".
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>A blank clip: there are no sound files, so clips asked for by name have length 0.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;

		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f;
		/// <summary>Play position in seconds.</summary>
		public float time;
		public bool isPlaying => playing && !paused && clip != null && (loop || time < clip.length);

		public void Play()
		{
			playing = true;
			paused = false;
			time = 0;
			if (clip != null && !mute) EngineHost.Print("[sound] " + clip.name);
		}
		public void Stop() { playing = paused = false; time = 0; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }

		void Update()
		{
			if (!isPlaying) return;
			time += Time.unscaledDeltaTime;
			if (loop && clip.length > 0) time %= clip.length;
		}
	}
}
