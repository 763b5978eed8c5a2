// Plain stand-in for the Unity engine, not the engine: only the members that the game's scripts and
// the other stubs call, and EngineLoop, with which the host (the example, a test) runs the engine's
// frame loop and ends a scene. No physics, renderer or device: the host delivers contacts with
// SendMessage, sets touches on Input and presses buttons by calling the scripts' public methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag; Unity would also call OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>A RectTransform takes the place of the Transform, as in Unity.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			// Unity calls Awake at once on a component added to an active object; here Awake waits
			// for the next EngineLoop.Frame.
			T component = new T { gameObject = this };
			if (component is Transform t)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no component takes is dropped silently here, where Unity's default reports
			// an error.
			foreach (Component component in components.ToArray())
				EngineLoop.Call(component, methodName, value);
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		/// <summary>This object's and its active children's components, as Unity's default.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			if (gameObject.activeInHierarchy)
				found.AddRange(gameObject.components.OfType<T>());
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.time + time));
		public void StartCoroutine(IEnumerator routine) => EngineLoop.Resume(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>
	/// The engine's loop. Each Frame: Awake for scripts first active, Start before their first
	/// Update, Update, due Invokes, coroutine steps, LateUpdate.
	/// </summary>
	public static class EngineLoop
	{
		/// <summary>The level last asked for by Application.LoadLevel, for the host to build.</summary>
		public static string loadedLevel;
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(MonoBehaviour script, IEnumerator routine, int frame, float time)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
		static int frameCount;

		public static void Frame(float seconds = 0.02f)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts().Where(s => !s.awoken))
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			// No FixedUpdate or physics step runs, unlike Unity's loop.
			Run("Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.script)
					Call(due.script, due.method);
			}
			// A coroutine on a hidden object waits here and resumes once shown, where Unity stops
			// an object's coroutines when it is deactivated.
			foreach (var step in routines.Where(r => r.frame < frameCount && r.time <= Time.time && r.script.gameObject.activeInHierarchy).ToList())
			{
				routines.Remove(step);
				Resume(step.script, step.routine);
			}
			Run("LateUpdate");
		}

		/// <summary>Ends every object of the scene, as loading another level does.</summary>
		public static void NewScene()
		{
			foreach (GameObject gameObject in GameObject.all)
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			GameObject.all.Clear();
			invokes.Clear();
			routines.Clear();
		}

		internal static void Resume(MonoBehaviour script, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((script, routine, frameCount, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		static List<MonoBehaviour> Scripts() =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Run(string method)
		{
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.started && s))
				Call(script, method);
		}

		internal static void Call(object target, string method, object value = null)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world position and rotation, as Unity's parent does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
			// No scale: Unity also applies the parent's scale to the local offset.
			set => localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
		}

		public Quaternion rotation
		{
			get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
			set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
		}

		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void LookAt(Vector3 worldPosition)
		{
			if (Vector3.Distance(worldPosition, position) > 0)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}

	/// <summary>A rectangle of sizeDelta centred on its position; world units stand for pixels.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public void GetWorldCorners(Vector3[] corners)
		{
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = position + new Vector3(-w, -h);
			corners[1] = position + new Vector3(-w, h);
			corners[2] = position + new Vector3(w, h);
			corners[3] = position + new Vector3(w, -h);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => Vector3.Lerp(a, b, t);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		/// <summary>Equal within 1e-5, as Unity compares.</summary>
		public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) / distance * maxDistanceDelta;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Turns about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		/// <summary>Faces forward along the direction, with no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>Angles in 0..360 that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				Func<double, float> degrees = r => (float)((r * 180 / Math.PI + 360) % 360);
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Abs(float value) => Math.Abs(value);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(Vector2 position, Vector2 size) { x = position.x; y = position.y; width = size.x; height = size.y; }
		public float xMin => x;
		public float xMax => x + width;
		public bool Contains(Vector2 point) => point.x >= x && point.x < xMax && point.y >= y && point.y < y + height;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	/// <summary>The host sets touches and mousePosition.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size; Unity reports the real screen.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true and no sound plays; in Unity it turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	/// <summary>No animation is played.</summary>
	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
	}

	public class Rigidbody : Component { public bool freezeRotation; }
	public class Collider : Behaviour { }
	public class MeshCollider : Collider { }
	public class Collision { public GameObject gameObject; }
	public class TextMesh : Component { public string text; }
	public class Sprite : Object { }
	public class Camera : Behaviour { }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// The camera is ignored and the point returned as is, which Unity does only for a null
		/// camera; a given camera projects it.
		/// </summary>
		public static Vector2 WorldToScreenPoint(Camera camera, Vector3 worldPoint) => worldPoint;
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			// Destroys the scene at once and loads nothing, so the host builds the named level;
			// Unity loads the scene itself.
			EngineLoop.NewScene();
			EngineLoop.loadedLevel = name;
		}
	}

	/// <summary>Writes to the console, a message repeated at once shown only the first time.</summary>
	public static class Debug
	{
		static string last;

		public static void Log(object message)
		{
			if ($"{message}" != last)
				Console.WriteLine(last = $"{message}");
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class HideInInspector : Attribute { }
}
