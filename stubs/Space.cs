// Stand-in for Unity's engine, not Unity: space, the camera, movement, animation and sound, with only the members
// the game's scripts call. Nothing is rendered or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));

		public Vector3 normalized => magnitude > 1E-05f ? this * (1f / magnitude) : new Vector3();

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// A rotation held as pitch (about x) and yaw (about y) in degrees: all that the scripts turn by.
	public struct Quaternion
	{
		public float pitch, yaw;

		public Quaternion(float pitch, float yaw)
		{
			this.pitch = pitch;
			this.yaw = yaw;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double p = q.pitch * Math.PI / 180.0, y = q.yaw * Math.PI / 180.0;
			double vy = v.y * Math.Cos(p) - v.z * Math.Sin(p), vz = v.y * Math.Sin(p) + v.z * Math.Cos(p);
			return new Vector3((float)(v.x * Math.Cos(y) + vz * Math.Sin(y)), (float)vy, (float)(vz * Math.Cos(y) - v.x * Math.Sin(y)));
		}

		public override string ToString() => $"(pitch {pitch:F1}, yaw {yaw:F1})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public static class Physics
	{
		// The nearest enabled sphere collider that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			// Only SphereColliders can be hit, unlike Unity, where every collider can.
			foreach (SphereCollider c in Engine.Live<SphereCollider>())
			{
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction), disc = b * b - Vector3.Dot(oc, oc) + c.radius * c.radius, t = -b - (float)Math.Sqrt(disc);
				if (disc >= 0f && t >= 0f && t < nearest)
				{
					nearest = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
				}
			}
			return nearest < float.MaxValue;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation;

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		/// <summary>
		/// zAngle is ignored, unlike Unity, which also turns about z.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = new Quaternion(rotation.pitch + xAngle, rotation.yaw + yAngle);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			rotation = new Quaternion((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180.0 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI));
		}
	}

	// A perspective camera: fieldOfView is vertical, the aspect is the screen's.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		float Aspect => (float)Screen.width / Screen.height;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 v = new Quaternion(-r.pitch, 0f) * (new Quaternion(0f, -r.yaw) * (position - transform.position));
			return new Vector3(0.5f + v.x / (v.z * Tan * Aspect) / 2f, 0.5f + v.y / (v.z * Tan) / 2f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, transform.rotation * new Vector3((pos.x / Screen.width * 2f - 1f) * Tan * Aspect, (pos.y / Screen.height * 2f - 1f) * Tan, 1f));
	}

	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	public class SphereCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		// Moves, then tells the mover's scripts of each other collider it overlaps.
		public void Move(Vector3 motion)
		{
			// The motion is never blocked, unlike Unity's CharacterController, which stops at
			// colliders; overlaps are only reported afterwards.
			transform.position += motion;
			foreach (Collider c in Engine.Live<Collider>())
			{
				if (c.gameObject != gameObject && Vector3.Distance(c.transform.position, transform.position) < c.radius + radius)
				{
					gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
				}
			}
		}
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
	}

	// Mass 1: a force acts for one 0.02 s physics step; the engine then moves the body by its velocity.
	public class Rigidbody : Component
	{
		/// <summary>
		/// No gravity acts on the body, unlike a Unity Rigidbody, which falls by default.
		/// </summary>
		public Vector3 velocity;

		public void AddForce(Vector3 force) => velocity += force * 0.02f;

		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
	}

	// No navmesh: the agent walks straight to its destination at speed.
	public class NavMeshAgent : Behaviour
	{
		Vector3? to;

		public float speed = 3.5f;

		public Vector3 destination { get => to ?? transform.position; set => to = value; }

		internal void Walk()
		{
			Vector3 d = destination - transform.position;
			float s = speed * Time.deltaTime;
			transform.position = d.magnitude <= s ? destination : transform.position + d.normalized * s;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;

		/// <summary>
		/// Any name is recorded as playing even without such a clip, where Unity plays nothing for
		/// a missing clip.
		/// </summary>
		public void Play(string animation) => playing = animation;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
	}

	// The clips are silent placeholders, so nothing is ever still playing.
	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + clip);
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI
	{
		// The renderer is not rebuilt: nothing is drawn.
		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
