// Stand-in for the Unity engine's services: time, input, screen, log, application, player
// preferences (kept in a text file), resources, and the analytics service.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = 0;
		}
	}

	public enum KeyCode { None, A, D, Return, Escape }

	/// <summary>The host sets what is held; the down and up edges are worked out each frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static bool mouseHeld;
		public static Vector3 mousePosition;

		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetMouseButton(bool down) { mouseHeld = down; }

		static readonly HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static bool mouseNow, mouseBefore;

		internal static void NextFrame()
		{
			before.Clear(); before.UnionWith(now);
			now.Clear(); now.UnionWith(held);
			mouseBefore = mouseNow;
			mouseNow = mouseHeld;
		}
		internal static void Reset()
		{
			held.Clear(); now.Clear(); before.Clear();
			mouseHeld = mouseNow = mouseBefore = false;
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }
		/// <summary>
		/// Only button 0 can read as held; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable sizes; in Unity these are read-only and give the real screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public enum SystemLanguage { English, Portuguese }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>A folder "PersistentData" beside the running program, made on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Prints the address instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	/// <summary>Kept in a text file in persistentDataPath, so progress lasts from one run to the next.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
		}
		/// <summary>
		/// Every change rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			return Values.TryGetValue(key, out string s) && float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string s) ? s : defaultValue;
		}
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;name&gt;.txt beside the running program.</summary>
		public static T Load<T>(string name) where T : Object
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			// Only TextAsset loads, from a .txt file; any other type or a missing file gives null,
			// where Unity loads any asset type kept in a Resources folder.
			return File.Exists(path) && typeof(T).IsAssignableFrom(typeof(TextAsset)) ? (T)(Object)new TextAsset(File.ReadAllText(path)) : null;
		}
	}

	/// <summary>Writes a valid PNG of blank (transparent) pixels.</summary>
	static class Png
	{
		public static byte[] Encode(int width, int height)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteInt(header, width); WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			WriteInt(s, data.Length);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typeBytes.Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}
}

namespace UnityEngine.Analytics
{
	/// <summary>Stand-in for the analytics service: prints each custom event and keeps it.</summary>
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			Console.WriteLine("[analytics] " + customEventName + string.Concat((eventData ?? new Dictionary<string, object>()).Select(p => " " + p.Key + "=" + p.Value)));
		}
	}
}
