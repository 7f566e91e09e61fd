// Stand-in for Unity's Animator (UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, StateMachineBehaviour).
// No controller asset: every state plays one blank clip of one second.
// Play(name) enters a state that loops on; SetTrigger(name) enters a state of that name which, once its
// clip has played, gives way to the state it interrupted.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => name == this.name;
	}

	public struct AnimatorClipInfo { }

	public abstract class StateMachineBehaviour : Object
	{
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
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[1];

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
			if (behaviours.TryGetValue(state, out var list))
			{
				var info = Info(state, time);
				foreach (var b in list.ToArray()) b.OnStateExit(this, info, 0);
			}
			state = name;
			back = returnTo;
			time = 0;
		}

		void Update()
		{
			time += Time.deltaTime * Math.Abs(speed);
			if (back != null && time >= ClipLength) Enter(back, null);
		}
	}
}
