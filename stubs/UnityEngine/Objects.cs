// A stand-in for the Unity engine's objects and components, and for its frame loop (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		/// <summary>An inactive object's scripts get no frames.</summary>
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name) { this.name = name; AddComponent(typeof(Transform)); }
		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => (Rigidbody)transform.GetComponent(typeof(Rigidbody));

		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());
		public static GameObject Find(string name) => Engine.components.Select(c => c.gameObject).FirstOrDefault(o => o.active && o.name == name);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
		public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);

		/// <summary>Calls the parameterless method of that name on each MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Call(methodName);
			if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
		}
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;
		internal int stage; // 0 new, 1 awoken, 2 started

		internal bool Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, Type.EmptyTypes);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		Quaternion held = Quaternion.identity;

		/// <summary>A transform holds a unit rotation, so what it is given is normalised.</summary>
		public Quaternion rotation
		{
			get => held;
			set
			{
				float n = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				held = n < 1e-6F ? Quaternion.identity : new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n);
			}
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 up => rotation * new Vector3(0, 1, 0);

		/// <summary>Setting it turns the object to face that way, keeping world up.</summary>
		public Vector3 forward
		{
			get => rotation * new Vector3(0, 0, 1);
			set
			{
				float flat = (float)Math.Sqrt(value.x * value.x + value.z * value.z);
				rotation = Quaternion.Euler(-Mathf.Atan2(value.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(xAngle, yAngle, zAngle, Space.Self);

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}
	}

	/// <summary>The ground is the plane y = 0.</summary>
	public class CharacterController : Component
	{
		Vector3 moved;
		int movedFrame = -1;
		float movedDeltaTime;
		public bool isGrounded => transform.position.y <= 0;

		/// <summary>What its Moves moved it during the previous frame, over that frame's deltaTime.</summary>
		public Vector3 velocity => movedFrame == Time.frameCount - 1 ? moved * (1 / movedDeltaTime) : new Vector3(0, 0, 0);

		public void Move(Vector3 motion)
		{
			if (movedFrame != Time.frameCount)
			{
				moved = new Vector3(0, 0, 0);
				movedFrame = Time.frameCount;
				movedDeltaTime = Time.deltaTime;
			}
			Vector3 from = transform.position, to = from + motion;
			to.y = Math.Max(to.y, 0);
			transform.position = to;
			moved = moved + (to - from);
		}
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;

		/// <summary>With mass 1, an impulse adds itself to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
		public int layer;
		public float speed = 1;
	}

	public class Animation : Component
	{
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Dictionary<int, string> playing = new Dictionary<int, string>();
		public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
		/// <summary>Makes that clip the one playing on its layer.</summary>
		public void CrossFade(string animation) => playing[this[animation].layer] = animation;
		public bool IsPlaying(string name) => playing.TryGetValue(this[name].layer, out var clip) && clip == name;
	}

	public class Camera : Component
	{
		public float fov = 60;
		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.gameObject.active);
	}

	public class Texture { }

	public class GUITexture : Component
	{
		public Texture texture;

		/// <summary>The texture covers the screen rectangle centred on transform.position (fractions of the
		/// screen), localScale.x * Screen.width wide and localScale.y * Screen.height high.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 centre = transform.position, size = transform.localScale;
			return Mathf.Abs(screenPosition.x - centre.x * Screen.width) <= size.x * Screen.width / 2
				&& Mathf.Abs(screenPosition.y - centre.y * Screen.height) <= size.y * Screen.height / 2;
		}
	}

	/// <summary>Stand-in only: the host's part. The example or a test sets the coming frame's touches and
	/// held keys and plays it.</summary>
	public static class Engine
	{
		internal static readonly List<Component> components = new List<Component>();
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode[] keys = new KeyCode[0];

		/// <summary>Empties the scene and sets the clock back to zero.</summary>
		public static void Reset()
		{
			components.Clear();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
		}

		/// <summary>Advances Time, then on the enabled MonoBehaviours of active objects, in the order they
		/// were added, runs Awake and Start once for each one not yet started, then Update, then OnGUI.</summary>
		public static void PlayFrame(float deltaTime, Touch[] frameTouches, params KeyCode[] heldKeys)
		{
			touches = frameTouches;
			keys = heldKeys;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			EachLive(b => { if (b.stage == 0) { b.stage = 1; b.Call("Awake"); } });
			EachLive(b => { if (b.stage == 1) { b.stage = 2; b.Call("Start"); } });
			EachLive(b => { if (b.stage == 2) b.Call("Update"); });
			EachLive(b => { if (b.stage == 2) b.Call("OnGUI"); });
		}

		static void EachLive(Action<MonoBehaviour> message)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				if (behaviour.gameObject.active && behaviour.enabled) message(behaviour);
		}
	}
}
