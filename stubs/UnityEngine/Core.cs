// Stands in for Unity's PlayerPrefs (in memory, or kept in a plain text file), Debug (standard output) and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// Kept in the file that Host.KeepPrefs names, if any: read at first use, written on each change,
	/// a line a key in the form "int|float|string key=value".
	public static class PlayerPrefs {
		static string _file;
		static Dictionary<string, object> _d;

		static Dictionary<string, object> D {
			get {
				if (_d != null) return _d;
				_d = new Dictionary<string, object>();
				if (_file == null || !File.Exists(_file)) return _d;
				foreach (string line in File.ReadAllLines(_file)) {
					int space = line.IndexOf(' '), eq = line.IndexOf('=');
					if (space < 0 || eq < space) continue;
					string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), v = line.Substring(eq + 1);
					if (type == "int") _d[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (type == "float") _d[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else if (type == "string") _d[key] = v;
				}
				return _d;
			}
		}

		/// A file, or null for memory alone; the values are read anew at next use.
		internal static void KeepIn(string file) {
			_file = file;
			_d = null;
		}

		static void Set(string key, object value) {
			D[key] = value;
			if (_file == null) return;
			File.WriteAllLines(_file, _d.Select(p => (p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue = 0) { return D.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return D.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return D.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		internal static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	public sealed class HideInInspector : Attribute {}

	public sealed class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
