// Stand-in for the game engine, not the engine: only what src/, example/ and tests/ call, and a frame loop for the host.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object { }
	public class Material : Object { }
	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Component GetComponent(System.Type type) => gameObject.GetComponent(type);
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Renderer : Component { public bool enabled = true; }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 TransformDirection(Vector3 direction) => localRotation * direction;
	}

	public class GameObject : Object
	{
		internal bool active = true;
		readonly List<Component> components = new();
		/// <summary>
		/// Every new object here also gets a Renderer at index 1, after its Transform at index 0;
		/// in Unity, new GameObject() holds only a Transform.
		/// </summary>
		public GameObject() { AddComponent(typeof(Transform)); AddComponent(typeof(Renderer)); }
		public Transform transform => (Transform)components[0];
		public Renderer renderer => (Renderer)components[1];
		public void SetActive(bool value) => active = value;
		public Component GetComponent(System.Type type) => components.Find(type.IsInstanceOfType);
		public Component AddComponent(System.Type type)
		{
			var component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.Add(behaviour);
			return component;
		}
	}

	// The engine's part that the host calls: scenes and frames.
	public static class Engine
	{
		static readonly List<MonoBehaviour> behaviours = new();
		static readonly HashSet<MonoBehaviour> started = new();
		static readonly List<(IEnumerator routine, double wake)> coroutines = new();
		static double time;

		internal static void Add(MonoBehaviour behaviour) { behaviours.Add(behaviour); Send(behaviour, "Awake"); }

		public static void NewScene() { behaviours.Clear(); started.Clear(); coroutines.Clear(); time = 0; }

		public static void RunFrame(float seconds)
		{
			Broadcast("Start");
			// This stub runs FixedUpdate exactly once per frame, whereas Unity runs it once per
			// fixed timestep, which may be zero or several times in a frame.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			foreach (var coroutine in coroutines.ToArray())
				if (coroutine.wake <= time) { coroutines.Remove(coroutine); Resume(coroutine.routine); }
			Broadcast("LateUpdate");
			time += seconds;
		}

		static void Broadcast(string message)
		{
			foreach (var behaviour in behaviours.ToArray())
				if (behaviour.enabled && behaviour.gameObject.active && (message != "Start" || started.Add(behaviour))
					&& Send(behaviour, message) is IEnumerator routine)
					Resume(routine);
		}

		static object Send(MonoBehaviour behaviour, string message) =>
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

		static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Rect GetScreenRect() => new(transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) => point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new(0, 1, 0);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Quaternion
	{
		System.Numerics.Quaternion value;
		public static Quaternion identity => new() { value = System.Numerics.Quaternion.Identity };
		public static Quaternion Euler(float x, float y, float z) =>
			new() { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new(turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf
	{
		internal const float Deg2Rad = System.MathF.PI / 180;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	/// <summary>
	/// Screen size is fixed at 800 by 480 in this stub, whereas Unity reports the real display's
	/// size.
	/// </summary>
	public static class Screen { public static int width => 800; public static int height => 480; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; public Vector2 position, deltaPosition; }

	public static class Input
	{
		public static bool multiTouchEnabled;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteKey(string key) => ints.Remove(key);
	}

	public static class Debug { public static void Log(object message) => System.Console.WriteLine(message); }
}
