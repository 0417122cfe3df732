// Stand-in for the Unity engine (a plain replacement, not Unity): animation, audio, colliders and the
// rendering types the scripts touch. Nothing is drawn; sounds print a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>Host-facing: the host makes clips with a length and events.</summary>
	public class AnimationClip : Object
	{
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public float speed = 1f;
		internal string name;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState current;
		float time;

		/// <summary>Host-facing; the first clip added is the default one.</summary>
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return current != null; } }
		/// <summary>The name of the clip playing, or null.</summary>
		public string playing { get { return current == null ? null : current.name; } }

		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			current = state;
			time = state.speed < 0 ? state.clip.length : 0f;
			return true;
		}

		/// <summary>An event is a SendMessage to this object when play passes its time.</summary>
		internal void Step(float dt)
		{
			if (current == null || !enabled) return;
			AnimationState state = current;
			float from = time;
			time += dt * state.speed;
			foreach (AnimationEvent e in state.clip.events.ToArray())
				if (Math.Min(from, time) < e.time && e.time <= Math.Max(from, time))
					gameObject.SendMessage(e.functionName);
			if ((time >= state.clip.length || time <= 0f) && current == state) current = null;
		}
	}

	/// <summary>Host-facing: the host makes clips with a name and length.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool bypassEffects, bypassListenerEffects, bypassReverbZones;
		public void Play() { if (AudioListener.volume > 0) Console.WriteLine("\u266a " + clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Collider : Behaviour { }

	public class Collider2D : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 size, center;

		/// <summary>World box: position + center, size times scale; x and y only.</summary>
		internal bool Overlaps(BoxCollider other)
		{
			Vector3 s = transform.lossyScale, os = other.transform.lossyScale;
			Vector3 a = transform.position + Vector3.Scale(center, s), b = other.transform.position + Vector3.Scale(other.center, os);
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * s.x) + Math.Abs(other.size.x * os.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * s.y) + Math.Abs(other.size.y * os.y);
		}
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Material() { }
		public Material(Material source) { renderQueue = source.renderQueue; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial, material;
	}

	public class ParticleSystem : Component { }

	public class Camera : Behaviour
	{
		/// <summary>Screen = world here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}
}
