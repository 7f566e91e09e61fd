// Stand-in for Unity's coroutines (UnityEngine.Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation):
// iterators resumed by the frame loop; they stop with their object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress here is only 0 until the load finishes and 1 after it, while Unity reports
		/// fractional progress as a scene loads.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}

	public sealed class Coroutine
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		double until;
		int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator e) { this.owner = owner; root = e; stack.Push(e); }

		/// <summary>Runs on to the next yield; a yielded IEnumerator runs nested.</summary>
		internal void Advance()
		{
			frame = Time.frameCount;
			while (!done)
			{
				var e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (System.Exception x) { Engine.Error(x); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					done = stack.Count == 0;
					continue;
				}
				wait = e.Current;
				if (wait is IEnumerator n) { stack.Push(n); continue; }
				if (wait is WaitForSeconds w) until = Time.t + w.seconds;
				return;
			}
		}

		bool Ready() => frame < Time.frameCount && (wait is WaitForSeconds ? Time.t >= until
			: wait is Coroutine c ? c.done : wait is AsyncOperation op ? op.isDone : true);

		/// <summary>Resumes the coroutines whose wait is over: the frame's pass, or the end-of-frame pass.</summary>
		internal static void Tick(bool endOfFrame)
		{
			foreach (var c in running.ToArray())
				if (!c.done && (c.wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || c.Ready())) c.Advance();
			running.RemoveAll(c => c.done);
		}
	}

	public partial class MonoBehaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Coroutine.running.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(IEnumerator routine) { foreach (var c in Coroutine.running) if (c.owner == this && c.root == routine) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Coroutine.running) if (c.owner == this) c.done = true; }
	}
}
