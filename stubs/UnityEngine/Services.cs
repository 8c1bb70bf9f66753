// Stand-in for Unity's services (not Unity's code): logging, saved preferences, resources, audio,
// input, camera, colliders and the application. What a device would show or play is written to
// Host.Log instead.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static readonly List<string> messages = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();

		public static void Log(object message) => messages.Add(message?.ToString());

		public static void LogError(object message) => messages.Add("error: " + message);

		public static void LogException(Exception exception)
		{
			exceptions.Add(exception);
			Host.Record("exception " + exception.GetType().Name + ": " + exception.Message);
		}
	}

	/// <summary>Kept in memory; when the host names a file, every change is written to it.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] kv = line.Split('=');
					if (kv.Length == 2 && int.TryParse(kv[1], out int v))
						values[kv[0]] = v;
				}
		}

		public static void DeleteAll()
		{
			// Unlike Unity, whose DeleteAll also wipes the saved keys from storage, this stub only
			// detaches from the file and leaves it on disk unchanged.
			file = null;
			values.Clear();
		}

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (file != null)
			{
				List<string> lines = new List<string>();
				foreach (var kv in values)
					lines.Add(kv.Key + "=" + kv.Value);
				File.WriteAllLines(file, lines);
			}
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>A blank sprite named after the file when Resources/path.png exists beside the program, else null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
				asset = File.Exists(file) ? new Sprite { name = Path.GetFileNameWithoutExtension(file) } : null;
				loaded[path] = asset;
			}
			// Only sprites are ever made here, so any other T, such as AudioClip, gives null,
			// while Unity also loads clips and other asset types.
			return asset as T;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Record("play " + gameObject.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Host.Record("stop " + gameObject.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) => Host.Record("sound " + oneShot.name);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Host.Record("link " + url);

		/// <summary>
		/// Unity closes the player here; this stub only records the request and the program keeps
		/// running.
		/// </summary>
		public static void Quit() => Host.Record("quit");
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.FindAll<Camera>())
					if (c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		/// <summary>Screen and world coordinates are the same here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class BoxCollider2D : Behaviour { }

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Set by the host: a key is down for the one frame in which it was pressed.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get; set; }

		public static Touch[] touches { get; set; } = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static Touch GetTouch(int index) => touches[index];
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal float resumeAt;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
