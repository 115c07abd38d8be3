// Stand-in for Unity's Animator. An animator's clips are the host's data: the scene setup gives a clip (its length and
// AnimationEvents) to a trigger or bool that the scripts set. Setting it plays the clip in game time: each event calls its
// function on the Animator's GameObject at its time; the clip's StateMachineBehaviours get
// OnStateExit when it ends or another clip takes over. A looping clip plays while its bool stays true. The default
// state's clip (the host's data) plays whenever no other clip does, as from the start and after a clip ends.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public AnimationEvent(string functionName, float time) { this.functionName = functionName; this.time = time; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		public AnimationEvent[] events = new AnimationEvent[0];
		public AnimationClip(string name, float length, params AnimationEvent[] events)
		{
			this.name = name;
			this.length = length;
			this.events = events;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct AnimatorStateInfo
	{
	}

	public class Animator : Behaviour
	{
		internal static readonly List<Animator> all = new List<Animator>();
		/// <summary>The host's data: the parameter whose clip the default state plays.</summary>
		public string defaultState;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, (AnimationClip clip, StateMachineBehaviour[] behaviours)> clips = new Dictionary<string, (AnimationClip, StateMachineBehaviour[])>();
		string playing;
		float clock;

		/// <summary>The host's data: the clip that a trigger or bool of this name plays.</summary>
		public void AddClip(string parameter, AnimationClip clip, params StateMachineBehaviour[] behaviours)
		{
			clips[parameter] = (clip, behaviours);
			if (!all.Contains(this))
				all.Add(this);
		}

		public void SetTrigger(string name) => Begin(name);
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			if (value)
				Begin(name);
			else if (playing == name)
				End();
		}
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
		void Begin(string name)
		{
			if (!clips.ContainsKey(name))
				return;
			if (playing != null)
				End();
			playing = name;
			clock = 0;
			Fire(-1, 0);
		}

		void End()
		{
			var ended = clips[playing].behaviours;
			playing = null;
			foreach (var b in ended)
				b.OnStateExit(this, default, 0);
		}

		void Fire(float from, float to)
		{
			string state = playing;
			foreach (var e in clips[state].clip.events.Where(e => e.time > from && e.time <= to).ToList())
			{
				if (playing != state || !gameObject.activeInHierarchy)
					return;
				foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList())
					Engine.Call(b, e.functionName);
			}
		}

		internal static void TickAll()
		{
			all.RemoveAll(a => a.destroyed);
			foreach (var a in all.ToList())
			{
				if (a.playing == null && a.defaultState != null && a.enabled && a.gameObject.activeInHierarchy)
					a.Begin(a.defaultState);
				if (a.playing != null && a.enabled && a.gameObject.activeInHierarchy)
					a.Tick(Time.deltaTime);
			}
		}

		void Tick(float dt)
		{
			var clip = clips[playing].clip;
			float from = clock;
			clock += dt;
			if (clock < clip.length)
			{
				Fire(from, clock);
				return;
			}
			Fire(from, clip.length);
			if (playing == null)
				return;
			if (clip.loop && GetBool(playing))
			{
				clock -= clip.length;
				Fire(-1, clock);
			}
			else
				End();
		}
	}
}
