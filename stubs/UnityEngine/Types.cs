// Stand-in for the Unity engine (UnityEngine), not the engine itself: values, time, logging, the
// application, saved preferences, resources, and the audio, animation and particle components as
// plain records with no sound or picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3 (1, 1, 1); }
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color (1, 1, 1); }
		}

		public static Color green
		{
			get { return new Color (0, 1, 0); }
		}

		public static Color red
		{
			get { return new Color (1, 0, 0); }
		}

		public static bool operator == (Color x, Color y)
		{
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator != (Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals (object other)
		{
			return other is Color c && c == this;
		}

		public override int GetHashCode ()
		{
			return (r, g, b, a).GetHashCode ();
		}
	}

	public static class Mathf
	{
		public static int Max (int a, int b)
		{
			return Math.Max (a, b);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("ERROR: " + message);
		}
	}

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string> ();

		public static bool isEditor
		{
			get { return false; }
		}

		/// <summary>
		/// Where PlayerPrefs keeps its file; the host may point it elsewhere.
		/// </summary>
		public static string persistentDataPath { get; set; } =
			Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "EatAndEarn");

		/// <summary>
		/// No browser here: the address is recorded and logged.
		/// </summary>
		public static void OpenURL (string url)
		{
			OpenedURLs.Add (url);
			Debug.Log ("OpenURL " + url);
		}
	}

	/// <summary>
	/// Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Values
		{
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					values = File.Exists (FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath))
						: new Dictionary<string, string> ();
				}
				return values;
			}
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static string GetString (string key)
		{
			return Values.TryGetValue (key, out string value) ? value : string.Empty;
		}

		public static int GetInt (string key, int defaultValue)
		{
			return Values.TryGetValue (key, out string value) && int.TryParse (value, out int number) ? number : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Text assets come from the Resources folder beside the program; any clip is a blank placeholder.
	/// </summary>
	public static class Resources
	{
		public static T Load<T> (string path) where T : Object
		{
			if (typeof(T) == typeof(AudioClip))
				return (T)(Object)new AudioClip { name = path };
			foreach (string extension in new[] { ".json", ".txt" }) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists (file))
					return (T)(Object)new TextAsset { name = path, text = File.ReadAllText (file) };
			}
			return null;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// No sound device: a source records the clips it was asked to play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public readonly List<string> Played = new List<string> ();

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Played.Add (clip.name);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
	}

	public class ParticleSystem : Component
	{
		public int maxParticles;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}
}
