// Stand-in for the engine's built-in components: audio, animation, particles, renderers, lights, cameras, colliders, navigation, GUI text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play and PlayDelayed leave isPlaying true until Stop, whereas in Unity it also turns
		/// false when a non-looping clip ends. In this stub the delay is ignored, and the one-shots
		/// and PlayClipAtPoint play nothing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public enum WrapMode { Default, Loop, ClampForever }

	public class AnimationState
	{
		public WrapMode wrapMode;
		public float speed = 1;
	}

	/// <summary>Every clip is missing art: a clip plays one second of game time, or forever when its state loops.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Queue<string> queued = new Queue<string>();
		string playing;
		double endsAt;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		public bool isPlaying { get { Advance(); return playing != null; } }
		public bool IsPlaying(string name) { Advance(); return playing == name; }
		public void CrossFade(string name)
		{
			queued.Clear();
			Begin(name, Engine.now);
		}
		public void PlayQueued(string name)
		{
			if (isPlaying) queued.Enqueue(name);
			else Begin(name, Engine.now);
		}
		void Begin(string name, double from)
		{
			playing = name;
			endsAt = this[name].wrapMode == WrapMode.Loop ? double.MaxValue : from + 1;
		}
		void Advance()
		{
			while (playing != null && Engine.now >= endsAt - 1e-6)
				if (queued.Count > 0) Begin(queued.Dequeue(), endsAt);
				else playing = null;
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material { get { return shared ?? (shared = new Material()); } }
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float velocityScale;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startLifetime = 5;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		const float TanHalfFov = 0.57735027f;

		public static Camera main
		{
			get { return Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0));
		}
		public Ray ViewportPointToRay(Vector3 position) { return new Ray(transform.position, Through(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + Through(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)) * position.z;
		}
		Vector3 Through(Vector3 viewport)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.rotation * new Vector3((viewport.x - 0.5f) * 2 * TanHalfFov * aspect, (viewport.y - 0.5f) * 2 * TanHalfFov, 1);
		}
	}

	/// <summary>Every collider is an axis-aligned box of the given size around its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }
		internal bool Holds(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		internal bool Overlaps(Collider o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public bool SimpleMove(Vector3 speed)
		{
			// Moves by the horizontal speed only, with no gravity and no collisions, and always
			// returns true. Unity's SimpleMove applies gravity, stops at colliders and returns
			// whether the controller is grounded.
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
	}

	/// <summary>Walks straight to its destination at speed, facing the way it walks.</summary>
	public class NavMeshAgent : Behaviour
	{
		const float speed = 3.5f;
		Vector3 target;
		bool hasTarget;

		public Vector3 destination { get { return target; } set { target = value; hasTarget = true; } }
		public float remainingDistance { get { return hasTarget ? Vector3.Distance(transform.position, target) : 0; } }

		void Update()
		{
			Vector3 way = target - transform.position;
			way.y = 0;
			if (!hasTarget || way.sqrMagnitude < 1e-8f) return;
			float step = Math.Min(speed * Time.deltaTime, way.magnitude);
			transform.position += way.normalized * step;
			// Snaps to face the way at once, whereas Unity's agent turns gradually at its angular
			// speed.
			transform.rotation = Quaternion.AngleAxis((float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), Vector3.up);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class GUIStyle { }

	public class GUISkin : Object { }
}
