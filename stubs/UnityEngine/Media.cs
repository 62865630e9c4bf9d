// Stand-in for Unity: what would be drawn or heard. Nothing is drawn or heard; each keeps its state
// (enabled, playing, clip, speed) so that what the game did can be read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		/// <summary>Set in the level: the source plays when its object first wakes.</summary>
		public bool playOnAwake;
		internal bool woke;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationState
	{
		public float speed = 1;
		public WrapMode wrapMode;
		public float length;
		internal float time;
		internal bool playing;
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The host's part: a clip of the given length in seconds.</summary>
		public void AddClip(string name, float length) { states[name] = new AnimationState { length = length }; }

		public AnimationState this[string name] { get { states.TryGetValue(name, out AnimationState s); return s; } }

		/// <summary>Stops the other clips; a clip already playing goes on from where it is.</summary>
		public void Play(string name)
		{
			foreach (KeyValuePair<string, AnimationState> s in states)
			{
				if (s.Key == name && !s.Value.playing) s.Value.time = 0;
				s.Value.playing = s.Key == name;
			}
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		// A clip that is not looped stops after its length at its speed.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
				if (s.playing)
				{
					s.time += dt * s.speed;
					if (s.wrapMode != WrapMode.Loop && s.time >= s.length) s.playing = false;
				}
		}

		internal override Component Copy()
		{
			var a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states) a.states[s.Key] = s.Value.Copy();
			return a;
		}
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
