// Stand-in for the engine's physics and immediate-mode GUI: box raycasts, triggers, controller hits, moving rigidbodies; a record of what OnGUI showed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance);
		}

		/// <summary>The nearest enabled collider within distance, triggers included; a box that holds the origin is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders())
			{
				if (c.Holds(origin)) continue;
				float near = 0, far = distance;
				if (Slab(origin.x, d.x, c.min.x, c.max.x, ref near, ref far) && Slab(origin.y, d.y, c.min.y, c.max.y, ref near, ref far)
					&& Slab(origin.z, d.z, c.min.z, c.max.z, ref near, ref far) && (hit.collider == null || near < hit.distance))
				{
					hit.collider = c;
					hit.distance = near;
				}
			}
			return hit.collider != null;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}

		static List<Collider> Colliders()
		{
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
		}

		/// <summary>One physics step: rigidbodies move by their velocity, then trigger and controller contacts are sent.</summary>
		internal static void Step()
		{
			List<Collider> colliders = Colliders();
			// Bodies move by their velocity alone: this step applies no gravity or drag, unlike
			// Unity's physics, which pulls bodies that have useGravity set.
			foreach (Rigidbody body in Engine.Live().Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b != null))
				body.transform.position += body.velocity * Time.fixedDeltaTime;
			foreach (Collider mover in colliders.Where(c => c is CharacterController || c.rigidbody != null))
				foreach (Collider other in colliders.Where(c => c.gameObject != mover.gameObject))
				{
					// A character controller gets OnControllerColliderHit on every step in which
					// it overlaps a non-trigger collider, whereas Unity sends it only while
					// CharacterController.Move pushes into one.
					bool overlaps = mover.Overlaps(other);
					if (other.isTrigger)
					{
						// Only entry and exit are sent; Unity also sends OnTriggerStay on every
						// physics step while the two still overlap.
						if (overlaps == Engine.touching.Contains((mover, other))) continue;
						string message = overlaps ? "OnTriggerEnter" : "OnTriggerExit";
						if (overlaps) Engine.touching.Add((mover, other));
						else Engine.touching.Remove((mover, other));
						Engine.SendToObject(other.gameObject, message, mover);
						Engine.SendToObject(mover.gameObject, message, other);
					}
					else if (overlaps && mover is CharacterController)
						Engine.SendToObject(mover.gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = other });
				}
		}
	}

	/// <summary>Draws nothing: it keeps what the last OnGUI pass showed, and answers buttons and sliders from the pointer.</summary>
	public static class GUI
	{
		internal static List<string> shown = new List<string>();
		static Rect group;

		public static void BeginGroup(Rect position) { group = position; }
		public static void EndGroup() { group = new Rect(); }
		public static void Box(Rect position, string text) { shown.Add("box: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { shown.Add("label: " + text); }
		public static void DrawTexture(Rect position, Texture image) { shown.Add("texture: " + (image == null ? "none" : image.name)); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			shown.Add("button: " + text);
			return Input.mouseDown && Under(position);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			if (Input.mouseDown && Under(position))
				value = leftValue + (Input.mousePosition.x - group.x - position.x) / position.width * (rightValue - leftValue);
			shown.Add("slider: " + value.ToString("0.0"));
			return value;
		}

		static bool Under(Rect position)
		{
			return position.Contains(Input.mousePosition.x - group.x, Screen.height - Input.mousePosition.y - group.y);
		}
	}
}
