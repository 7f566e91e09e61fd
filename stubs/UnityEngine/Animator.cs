// Stand-in for Unity's Animator (UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, AnimationClip,
// StateMachineBehaviour). No controller asset: every state plays one blank clip of one second.
// Play(name) enters a state that loops on; SetTrigger(name) enters a state of that name which, once its
// clip has played, gives way to the state it interrupted.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => name == this.name;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		const float ClipLength = 1f;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
		string state = "";
		string back;
		float time;

		public float speed = 1f;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetTrigger(string name) { Enter(name, back ?? state); }
		public void Play(string stateName) { Enter(stateName, null); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(state, time);
		/// <summary>The state a triggered state will give way to; empty when none follows.</summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => back == null ? new AnimatorStateInfo() : Info(back, 0);
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
			new[] { new AnimatorClipInfo { clip = new AnimationClip(state, ClipLength) } };

		/// <summary>Host: attaches a behaviour to a named state, as the controller asset would.</summary>
		public void AddBehaviour(string stateName, StateMachineBehaviour b)
		{
			if (!behaviours.TryGetValue(stateName, out var list)) behaviours[stateName] = list = new List<StateMachineBehaviour>();
			list.Add(b);
		}

		AnimatorStateInfo Info(string name, float t) =>
			new AnimatorStateInfo { name = name, length = ClipLength / Math.Abs(speed), normalizedTime = t / ClipLength };

		void Enter(string name, string returnTo)
		{
			Notify(state, false);
			state = name;
			back = returnTo;
			time = 0;
			Notify(state, true);
		}

		void Notify(string name, bool enter)
		{
			if (!behaviours.TryGetValue(name, out var list)) return;
			var info = Info(name, time);
			foreach (var b in list.ToArray())
				if (enter) b.OnStateEnter(this, info, 0); else b.OnStateExit(this, info, 0);
		}

		void Update()
		{
			time += Time.deltaTime * Math.Abs(speed);
			if (back != null && time >= ClipLength) Enter(back, null);
		}
	}
}
