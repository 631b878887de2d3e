// Stand-in for the Unity 4 engine's services, components and assets (not the engine): only the
// members the game's scripts call. Nothing is rendered or heard: GUI calls, sounds and animations
// are recorded in Frame for the host to show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>Scaled seconds since the start.</summary>
		public static float time;
	}

	/// <summary>The host sets what is pressed; keysDown and the mouse button last one frame.</summary>
	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool mouseButton;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key) || keysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
	}

	public static class Screen
	{
		public static int width = 1680;
		public static int height = 1050;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Frame.level = name; }
		public static void Quit() { Frame.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static Color fogColor;
	}

	public class Event
	{
		public static Event current = new Event();
		public Vector2 mousePosition;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		/// <summary>Degrees turned by GUIUtility.RotateAroundPivot in the running OnGUI.</summary>
		internal static float angle;

		public static void Box(Rect position, string text) { Frame.drawn.Add("Box: " + text); }
		public static void Label(Rect position, string text) { Frame.drawn.Add("Label: " + text); }

		/// <summary>True once, for the caption the host clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			Frame.drawn.Add("Button: " + text);
			if (text != Frame.click) return false;
			Frame.click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Frame.drawn.Add(string.Format(CultureInfo.InvariantCulture, "Texture: {0} ({1}, {2}, {3}, {4}){5}",
				image ? image.name : "none", position.x, position.y, position.width, position.height,
				angle != 0 ? string.Format(CultureInfo.InvariantCulture, " rotated {0:0.#}", angle) : ""));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.angle += angle; }
	}

	public static class Resources
	{
		/// <summary>Reads the file under Resources beside the program, by its extension; null when missing.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			byte[] data = File.ReadAllBytes(file);
			Object o;
			switch (Path.GetExtension(file))
			{
				case ".txt": o = new TextAsset { text = File.ReadAllText(file) }; break;
				case ".guiskin": o = new GUISkin(); break;
				case ".png": o = new Texture2D(); break;
				case ".wav": o = new AudioClip { length = data.Length < 44 ? 0 : (data.Length - 44f) / BitConverter.ToInt32(data, 28) }; break;
				case ".prefab": o = Frame.Prefab(new GameObject()); break;
				default: return null;
			}
			o.name = Path.GetFileName(path);
			return o;
		}
	}

	public class GUISkin : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { }
	public class AnimationClip : Object { }
	public class TextAsset : Object { public string text; }

	public class AudioClip : Object
	{
		/// <summary>Seconds; 0 for a blank clip.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		float endTime = -1;

		/// <summary>From Play until the clip's length has passed, in real time.</summary>
		public bool isPlaying { get { return Frame.realTime < endTime; } }

		public void Play()
		{
			endTime = Frame.realTime + clip.length;
			Frame.played.Add("Sound: " + clip.name);
		}
		public void Stop() { endTime = -1; }
		public void PlayOneShot(AudioClip clip) { Frame.played.Add("Sound: " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Frame.played.Add("Sound: " + clip.name); }
	}

	public enum WrapMode { Default, Once, Loop }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public void Play(string animation) { Frame.played.Add("Animation: " + animation); }
		public void CrossFade(string animation) { Play(animation); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		/// <summary>A force over one fixed step of 0.02 s; Frame moves the body by its velocity.</summary>
		public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
	}

	public class Light : Behaviour { public Color color; }
	public class GUIText : Behaviour { public string text; }

	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>The box around the object's position that rays hit, axis-aligned.</summary>
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest non-trigger collider box within distance; a ray starting inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = distance };
			Vector3 along = direction.normalized;
			foreach (Collider c in Frame.Active().Select(g => g.GetComponent<Collider>()).Where(c => c && !c.isTrigger))
			{
				float d = Entry(origin - c.transform.position, along, c.size * 0.5f);
				if (d > 0 && d <= hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return hitInfo.collider;
		}

		/// <summary>Where a ray from o enters the box of half size h around zero; -1 when it misses or starts inside.</summary>
		static float Entry(Vector3 o, Vector3 d, Vector3 h)
		{
			float[] from = { o.x, o.y, o.z }, along = { d.x, d.y, d.z }, half = { h.x, h.y, h.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (along[i] == 0)
				{
					if (Math.Abs(from[i]) > half[i]) return -1;
					continue;
				}
				float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera current;
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		/// <summary>A ray through a screen pixel, for a 60 degree tall view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)Math.Tan(30 * Mathf.Deg2Rad);
			Vector3 d = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, (transform.rotation * d).normalized);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { C, Escape, F1 }

	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
