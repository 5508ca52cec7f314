// Engine stand-in: the components and assets the scripts use (renderer, animation, audio, rigidbody,
// collider, light, particles, textures, clips), as plain state that the scripts set and read back.
// Animations and sounds keep time so that isPlaying ends after a clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menu) { }
	}

	// An asset known by its name.
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public int layer;
		readonly List<Transform> mixing = new List<Transform>();
		public void AddMixingTransform(Transform mix) { mixing.Add(mix); }
	}

	public class Renderer : Behaviour
	{
		Material own;
		public Material material { get { return own ?? (own = new Material { name = name }); } set { own = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float spotAngle = 30;
		public float intensity = 1;
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public float minSize = 1;
		public float maxSize = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation;

		// The default force mode over one 0.02 s step.
		public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }
	}

	// A sphere of radius (when size is zero) or an axis-aligned box of size, centred on the object.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public Vector3 size;
		public bool isTrigger;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake;
		float until = -1;

		public bool isPlaying { get { return clip != null && Time.time < until; } }

		public void Play()
		{
			Engine.Output("audio: " + name + " " + (clip == null ? "(none)" : clip.name));
			if (clip != null) until = Time.time + clip.length;
		}

		public void Stop() { until = -1; }
		public void PlayOneShot(AudioClip sound) { PlayOneShot(sound, 1); }
		public void PlayOneShot(AudioClip sound, float volumeScale)
		{
			Engine.Output("audio: " + name + " " + (sound == null ? "(none)" : sound.name));
		}
	}

	// Clips added by the host side. One clip plays at a time; one that does not loop stops after
	// its length, and a queued clip follows it.
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> queued = new List<string>();
		AnimationClip current;
		float playstart;

		public void AddClip(AnimationClip clip, string name)
		{
			clip.name = name;
			clips.Add(clip);
		}

		public AnimationClip GetClip(string name) { return clips.Find(c => c.name == name); }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		bool Loops(AnimationClip c) { return (c.wrapMode == WrapMode.Default ? wrapMode : c.wrapMode) == WrapMode.Loop; }

		// Moves on to queued clips once the current one has ended.
		void Advance()
		{
			while (current != null && !Loops(current) && playstart + current.length <= Time.time)
			{
				float end = playstart + current.length;
				current = null;
				if (queued.Count > 0)
				{
					current = GetClip(queued[0]);
					queued.RemoveAt(0);
					playstart = end;
				}
			}
		}

		public bool isPlaying { get { Advance(); return current != null; } }
		public bool IsPlaying(string name) { Advance(); return current != null && current.name == name; }

		public bool Play() { return clips.Count > 0 && Play(clips[0].name); }
		public bool Play(string name)
		{
			AnimationClip c = GetClip(name);
			if (c == null) return false;
			if (!IsPlaying(name)) playstart = Time.time;
			current = c;
			queued.Clear();
			return true;
		}

		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void PlayQueued(string name)
		{
			if (isPlaying) queued.Add(name);
			else Play(name);
		}

		public void Stop() { current = null; queued.Clear(); }
		public void Stop(string name) { if (IsPlaying(name)) Stop(); }
	}

	public enum ScaleMode { StretchToFill }

	[Serializable]
	public class GUIStyle { }
	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	public enum KeyCode { E, I, R, T, Y, Tab, Escape, LeftShift }

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
	}
}
