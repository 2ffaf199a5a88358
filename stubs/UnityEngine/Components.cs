// Stand-in for the Unity 4 engine (not the real UnityEngine): the built-in components, input, screen, GUI and physics,
// each doing its work headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal bool? shownBefore; // as the screen last printed it, for a scene object

		internal override void Cloned() { material = new Material { color = material.color }; }
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity = velocity + force * Time.fixedDeltaTime; }

		internal override void Step()
		{
			velocity.y -= 9.81f * Time.fixedDeltaTime;
			transform.position = transform.position + velocity * Time.fixedDeltaTime;
		}
	}

	public class Camera : Behaviour
	{
		float order;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		// a camera with a greater depth is drawn over the others: the screen says when one comes to the front or goes back
		public float depth
		{
			get { return order; }
			set
			{
				if (value != order) Engine.Log("[camera] " + name + (value > order ? ": to the front" : ": back") + " (depth " + value + ")");
				order = value;
			}
		}

		// orthographic: the ray starts where the screen point falls on the camera's view, looking along z
		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 at = transform.position;
			float x = at.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = at.y + (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Ray(new Vector3(x, y, at.z), Vector3.forward);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : Behaviour
	{
		string shown = string.Empty;
		public int fontSize;
		public Material material = new Material();

		public string text
		{
			get { return shown; }
			set
			{
				if (value != shown && !string.IsNullOrEmpty(value)) Engine.Log("[guitext] " + name + ": " + value.Replace("\n", "\\n"));
				shown = value;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture2D : Object { }

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void Box(Rect position, string text, GUIStyle style) { if (!string.IsNullOrEmpty(text)) Engine.RecordLabel(text, color); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.RecordLabel(text, color); }
	}

	public static class Physics
	{
		// the nearest enabled box collider whose box holds the ray's x and y
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject g in Engine.objects)
			{
				foreach (BoxCollider b in g.GetComponents<BoxCollider>())
				{
					if (!b.enabled) continue;
					Vector3 scale = b.transform.lossyScale;
					Vector3 c = b.transform.position + Vector3.Scale(b.center, scale);
					float hx = Math.Abs(b.size.x * scale.x) / 2f, hy = Math.Abs(b.size.y * scale.y) / 2f;
					float dz = (c.z - ray.origin.z) * Math.Sign(ray.direction.z == 0f ? 1f : ray.direction.z);
					if (Math.Abs(ray.origin.x - c.x) <= hx && Math.Abs(ray.origin.y - c.y) <= hy && dz >= 0f && dz < best)
					{
						best = dz;
						hit.collider = b;
					}
				}
			}
			return hit.collider != null;
		}
	}

	public static class Screen
	{
		static Resolution desktop;

		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }
		public static Resolution currentResolution { get { return desktop; } }

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
			Engine.Log("[screen] " + w + "x" + h + (full ? " fullscreen" : " windowed"));
		}

		// host API: the monitor the game runs on
		public static void SetDesktop(int w, int h)
		{
			desktop.width = w;
			desktop.height = h;
		}

		internal static void Reset()
		{
			SetDesktop(1920, 1080);
			width = 1280;
			height = 800;
			fullScreen = false;
			showCursor = true;
		}

		static Screen() { Reset(); }
	}

	public static class Input
	{
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static string typed = string.Empty;
		static bool click;

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKeyDown { get { return keys.Count > 0 || typed.Length > 0 || click; } }

		// as Unity: Backspace is '\b' and Return '\n' in the typed text
		public static string inputString
		{
			get { return typed + (keys.Contains(KeyCode.Backspace) ? "\b" : string.Empty) + (keys.Contains(KeyCode.Return) ? "\n" : string.Empty); }
		}

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && click; }

		public static bool GetButtonDown(string button)
		{
			return button == "Fire1" && (keys.Contains(KeyCode.LeftControl) || click);
		}

		// "Horizontal" is the arrows and A/D; the game's gamepad axes read 0
		public static float GetAxisRaw(string axis)
		{
			if (axis != "Horizontal") return 0f;
			float v = 0f;
			if (keys.Contains(KeyCode.RightArrow) || keys.Contains(KeyCode.D)) v += 1f;
			if (keys.Contains(KeyCode.LeftArrow) || keys.Contains(KeyCode.A)) v -= 1f;
			return v;
		}

		// host API: the input of the coming frame
		public static void SetFrame(IEnumerable<KeyCode> pressed, string text, bool mouseClick)
		{
			keys = new HashSet<KeyCode>(pressed);
			typed = text ?? string.Empty;
			click = mouseClick;
		}
		public static void SetMouse(float x, float y) { mousePosition = new Vector3(x, y, 0f); }

		internal static void Clear() { SetFrame(new KeyCode[0], null, false); }
	}
}
