// Stand-in for the rest of the engine's (UnityEngine) API the game calls: time, log, application
// and scenes, saved preferences, input, rendering components, audio, camera and web requests.
// Written for this build from the game's calls; plain working code, not the engine's source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum KeyCode { Escape }

	public static class Time
	{
		/// <summary>Scaled time since the start; deltaTime is scaled too, and stays 0 while timeScale is 0.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Say(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Say("Error: " + message); }
		public static void LogException(Exception exception) { Engine.Say("Exception: " + exception); }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(Engine.SceneIndex(name), true); }
		public static void OpenURL(string url) { Engine.Say("[open url] " + url); }
		public static void Quit() { Engine.Say("[quit]"); }
	}

	/// <summary>Saved preferences, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>What the host fed for this frame: touches, keys and mouse buttons last one frame.</summary>
	public static class Input
	{
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		internal static void Clear()
		{
			touchList.Clear();
			keysDown.Clear();
		}
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>An orthographic camera on a screen of Engine.ScreenWidth by Engine.ScreenHeight pixels.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		/// <summary>The layers it shows, a bit each (all by default).</summary>
		public int cullingMask = -1;
		public float aspect = (float)Engine.ScreenWidth / Engine.ScreenHeight;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 c = transform.position;
			return new Vector3(
				c.x + (screen.x / Engine.ScreenWidth - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (screen.y / Engine.ScreenHeight - 0.5f) * 2f * orthographicSize,
				c.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 c = transform.position;
			return new Vector3(
				((world.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Engine.ScreenWidth,
				((world.y - c.y) / (2f * orthographicSize) + 0.5f) * Engine.ScreenHeight,
				world.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			return new Ray { origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)) };
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	/// <summary>A web request. No network is used: the notification server's stand-in answers its own
	/// address; any other address fails with an error.</summary>
	public class WWW : YieldInstruction
	{
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url, WWWForm form)
		{
			if (NotificationServer.Answers(url))
			{
				text = NotificationServer.Respond(url, form);
				if (text == null) { error = "no response"; text = string.Empty; }
			}
			else
			{
				error = "could not resolve host";
				text = string.Empty;
			}
		}
	}
}
