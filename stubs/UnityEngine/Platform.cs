// Stands in for part of the Unity engine: Debug, Application, Screen, SystemInfo, PlayerPrefs, Resources, enums and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				string name = culture.Name;
				if (name.StartsWith("zh-Hans") || name == "zh-CN" || name == "zh-SG")
					return SystemLanguage.ChineseSimplified;
				if (name.StartsWith("zh-Hant") || name == "zh-TW" || name == "zh-HK" || name == "zh-MO")
					return SystemLanguage.ChineseTraditional;
				while (!culture.IsNeutralCulture && culture.Parent.Name != "")
					culture = culture.Parent;
				SystemLanguage language;
				if (Enum.TryParse(culture.EnglishName, out language))
					return language;
				return SystemLanguage.English;
			}
		}

		/// <summary>
		/// Only the three desktop player values come out here, never an editor or mobile one; any
		/// system other than Windows or macOS counts as Linux.
		/// </summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// Only logs the address, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>
		/// Sets the engine's quit flag instead of closing the player as Unity does.
		/// </summary>
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Screen
	{
		static int _width = 1080;
		static int _height = 1920;

		public static int width => _width;
		public static int height => _height;

		/// <summary>
		/// The fullscreen argument is ignored here, whereas Unity also switches full-screen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			_width = width;
			_height = height;
		}
	}

	public static class SystemInfo
	{
		// The same on one machine for one user.
		public static string deviceUniqueIdentifier =>
			Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName)));
	}

	// Kept in memory and, once UseFile has chosen a file, written to it at every change as "key<TAB>value" lines.
	public static class PlayerPrefs
	{
		static SortedDictionary<string, int> _values = new SortedDictionary<string, int>(StringComparer.Ordinal);
		static string _file = null;

		// Stand-in only: reads the prefs from path and writes them there from now on.
		public static void UseFile(string path)
		{
			_file = path;
			_values.Clear();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 2)
					_values[parts[0]] = int.Parse(parts[1], CultureInfo.InvariantCulture);
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return _values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// The write to disk happens at once, whereas Unity keeps changes in memory until Save or
		/// quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			_values[key] = value;
			Save();
		}

		public static void Save()
		{
			if (_file == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in _values)
				lines.Add(pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(_file, lines);
		}
	}

	public static class Resources
	{
		// Text assets only: Resources/<path>.csv beside the game's assembly; null when missing.
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
				return null;
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileName(path);
			return asset as T;
		}
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	public enum Space { World = 0, Self = 1 }

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
		English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
		Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian,
		Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ContextMenu : Attribute
	{
		public string menuItem;

		public ContextMenu(string itemName) { menuItem = itemName; }
	}
}
