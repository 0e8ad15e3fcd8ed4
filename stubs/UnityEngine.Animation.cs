/*
 * Stand-in for Unity's Animator and its state machine behaviours: parameters are kept and reported
 * to whoever listens (the host's clip stand-ins), since no animation clips exist here.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		public float speed = 1;
		/// <summary>Stand-in only: the clip the current state plays, and where Play last put it.</summary>
		public AnimationClip clip = new AnimationClip();
		public float normalizedTime;
		/// <summary>Stand-in only: told the name of every parameter set or trigger fired.</summary>
		public event Action<string> parameterSet;

		public void SetTrigger(string name) { parameterSet?.Invoke(name); }
		public void SetInteger(string name, int value) { ints[name] = value; parameterSet?.Invoke(name); }
		/// <summary>Stand-in only: every integer parameter set so far.</summary>
		public IReadOnlyDictionary<string, int> integers { get { return ints; } }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetBool(string name, bool value) { parameterSet?.Invoke(name); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = clip } }; }

		/// <summary>Stand-in only: runs the behaviour's OnStateUpdate every frame, as its state would.</summary>
		public void AddBehaviour(StateMachineBehaviour b) { behaviours.Add(b); }
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public float frameRate = 60;
	}

	public struct AnimatorClipInfo { public AnimationClip clip; }
	public struct AnimatorStateInfo { public int shortNameHash; }

	public class StateMachineBehaviour
	{
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
