// Stand-in for the rest of UnityEngine the scripts call: Time, Input, Screen (a 720 x 1280 portrait
// phone), Camera (orthographic, size 5), Application, Debug, PlayerPrefs (a file in
// persistentDataPath), Animator and AudioSource (state only: no clips, no sound device), renderers,
// 2D colliders (state only: no physics), assets, and Texture2D with real pixels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		/// <summary>
		/// smoothDeltaTime is the raw deltaTime here with no smoothing over frames, unlike Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public static class Input {
		/// <summary>
		/// Only button 0 can ever report a press in this stub; unlike Unity, buttons 1 and 2 (right
		/// and middle) always give false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			// Any object tagged MainCamera counts, even if its Camera is disabled, unlike Unity,
			// which only returns an enabled camera.
			get { GameObject go = Host.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		Vector2 HalfSize { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		/// <summary>
		/// The camera's rotation is ignored here, unlike Unity, which uses the camera's full view
		/// transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			Vector2 half = HalfSize;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * half.x, c.y + (p.y / Screen.height * 2 - 1) * half.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			Vector2 half = HalfSize;
			return new Vector3(((p.x - c.x) / half.x + 1) / 2 * Screen.width, ((p.y - c.y) / half.y + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;

		// The setting DRILLUP_DATA moves the folder (tests point it at a temporary one).
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("DRILLUP_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Telbetor", "DrillUp");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// No browser opens; the address is only logged.
		/// </summary>
		public static void OpenURL(string url) { Host.Log("[OpenURL] " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, string> strings = new Dictionary<string, string>();

		class Saved {
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load() {
			if (!File.Exists(FilePath)) return;
			Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath));
			ints = saved.ints ?? ints;
			strings = saved.strings ?? strings;
		}

		public static void Save() {
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));
		}

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { strings.Remove(key); ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { ints.Remove(key); strings[key] = value; }
	}

	// No clips: the state that Play names and the triggers, as the scripts set them.
	public sealed class Animator : Behaviour {
		public string state = "";
		public HashSet<string> triggers = new HashSet<string>();

		/// <summary>
		/// The state changes at once, so GetCurrentAnimatorStateInfo reports it straight away; in
		/// Unity the change only shows after the animator's next update.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; }
		/// <summary>
		/// A trigger stays set until ResetTrigger, unlike Unity, where a transition that fires on
		/// it also consumes it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public struct AnimatorStateInfo {
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	// No sound device: what was played is remembered.
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;
		public bool isPlaying { get; private set; }
		public bool paused { get; private set; }
		public int oneShots;

		public void Play() { isPlaying = true; paused = false; }
		public void Stop() { isPlaying = paused = false; }
		public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
		public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
		public void PlayOneShot(AudioClip clip) { oneShots++; }
	}

	public sealed class AudioClip : Object { }
	public sealed class Sprite : Object { }
	public sealed class Font : Object { }

	public sealed class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Behaviour {
		[NonSerialized] Material instance;
		public Material material { get { return instance ?? (instance = new Material()); } }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}
	public sealed class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}
	public sealed class PolygonCollider2D : Collider2D { }

	public enum TextureFormat { ARGB32 }

	// Real pixels, row 0 at the bottom as in Unity; a coordinate outside wraps (a new texture's repeat mode).
	public sealed class Texture2D : Object {
		public readonly int width, height;
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		int Index(int x, int y) { return ((y % height + height) % height) * width + (x % width + width) % width; }

		public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
		public void SetPixel(int x, int y, Color color) { pixels[Index(x, y)] = color; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		/// <summary>
		/// Any array length is accepted here, unlike Unity, which throws when the array is shorter
		/// than width times height.
		/// </summary>
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }

		public byte[] EncodeToPNG() {
			var bytes = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					bytes[i] = Byte(c.r); bytes[i + 1] = Byte(c.g); bytes[i + 2] = Byte(c.b); bytes[i + 3] = Byte(c.a);
				}
			using var stream = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(bytes, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}
		static byte Byte(float v) { return (byte)Math.Round(Math.Clamp(v, 0, 1) * 255); }
	}
}
