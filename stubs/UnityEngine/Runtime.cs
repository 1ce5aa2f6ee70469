// Stand-in for the Unity engine: time, application, resources, preferences, input, screen,
// camera, audio placeholders and logging.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Game time of the current frame, scaled by timeScale.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.levelToLoad = name;
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
		}
	}

	public class YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Host.assets.TryGetValue(path, out Object asset) ? asset as T : null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}

	/// <summary>Int and string values kept in a text file: $PLAYERPREFS, else playerprefs.txt.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		// Each value is stored with a type letter: "i" for an int, "s" for a string.
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, string>();
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							string[] parts = line.Split('\t');
							if (parts.Length == 2)
								values[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : defaultValue;
		}

		public static void SetInt(string key, int value) => Values[key] = "i" + value;
		public static void SetString(string key, string value) => Values[key] = "s" + value;
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(loadedFrom, lines);
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	/// <summary>Key and tap state holds for the one frame after the host queues it.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseDown;
	}

	public static class Screen
	{
		public static int width { get; set; } = 540;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		/// <summary>The same on every run on one machine: a hash of the machine and user names.</summary>
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	/// <summary>An orthographic camera looking along +z with no rotation.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x * 2f - 1f) * HalfWidth, p.y + (v.y * 2f - 1f) * orthographicSize, p.z + v.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, 0f)), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = transform.position;
			return new Vector3(((point.x - p.x) / HalfWidth + 1f) / 2f * Screen.width, ((point.y - p.y) / orthographicSize + 1f) / 2f * Screen.height, point.z - p.z);
		}
	}

	/// <summary>A blank placeholder with a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays nothing; each Play is logged.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("audio: play " + (clip != null ? clip.name : "nothing") + " on " + name);
		}

		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
}
