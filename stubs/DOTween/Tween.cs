// Stand-in for DOTween (DG.Tweening): tweens, sequences and delayed calls, run each frame by a "[DOTween]" object.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public enum Ease { Linear, OutQuad, OutBack, OutQuint, InOutSine }

	public enum PathType { CatmullRom }

	/// <summary>A value moving from its start to an end over a duration; starts on its first update.</summary>
	public class Tween
	{
		internal float duration, elapsed;
		internal int loops = 1, loopsDone;
		internal bool unscaled, killed;
		internal Ease ease = Ease.OutQuad;
		internal Object target;
		internal Func<Action<float>> setup;
		internal TweenCallback onComplete;
		internal TweenCallback<int> onWaypoint;
		Action<float> set;

		public Tween SetEase(Ease e) { ease = e; return this; }
		public Tween SetUpdate(bool independentUpdate) { unscaled = independentUpdate; return this; }
		public Tween SetLoops(int n) { loops = n; return this; }
		public Tween OnComplete(TweenCallback c) { onComplete = c; return this; }
		/// <summary>
		/// The stored waypoint callback is never called in this stub, unlike DOTween, which calls
		/// it each time a path tween reaches a waypoint.
		/// </summary>
		public Tween OnWaypointChange(TweenCallback<int> c) { onWaypoint = c; return this; }
		/// <summary>
		/// Only the plain kill exists here: onComplete never fires, as with DOTween's Kill(), whose
		/// Kill(true) would also jump to the end and fire it.
		/// </summary>
		public void Kill() { killed = true; }

		internal void Step(float dt)
		{
			elapsed += dt;
			while (duration > 0 && elapsed >= duration && (loops < 0 || loopsDone + 1 < loops)) { elapsed -= duration; loopsDone++; }
			Goto(elapsed);
		}

		internal void Goto(float time)
		{
			if (killed) return;
			if (target is Object o && o == null) { killed = true; return; }
			if (set == null && setup != null) set = setup();
			float p = duration > 0 ? Math.Min(time / duration, 1) : 1;
			Apply(time);
			set?.Invoke(Eval(p));
			if (p < 1) return;
			killed = true;
			onComplete?.Invoke();
		}

		internal virtual void Apply(float time) { }

		float Eval(float t)
		{
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.OutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
				case Ease.OutQuint: t = 1 - t; return 1 - t * t * t * t * t;
				case Ease.InOutSine: return (1 - (float)Math.Cos(Math.PI * t)) / 2;
				default: return t * (2 - t);
			}
		}
	}

	/// <summary>Tweens and callbacks placed on one timeline.</summary>
	public class Sequence : Tween
	{
		readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
		float last;

		public Sequence Join(Tween t)
		{
			DOTween.tweens.Remove(t);
			items.Add((last, t));
			duration = Math.Max(duration, last + t.duration);
			return this;
		}

		public Sequence AppendCallback(TweenCallback c)
		{
			items.Add((duration, new Tween { onComplete = c }));
			return this;
		}

		internal override void Apply(float time)
		{
			foreach (var (at, t) in items)
				if (time >= at) t.Goto(time - at);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T t) where T : Tween
		{
			if (!runner) {
				runner = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(runner);
				runner.AddComponent<Runner>();
			}
			tweens.Add(t);
			return t;
		}

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (var t in tweens.ToArray())
					t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
				tweens.RemoveAll(t => t.killed);
			}
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls back after the delay, in unscaled time (DOTween's default here).</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback)
		{
			return DOTween.Add(new Tween { duration = delay, onComplete = callback, unscaled = true });
		}
	}
}
