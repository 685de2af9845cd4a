// Stands in for Unity's PlayerPrefs (in memory), Debug (standard output) and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> _d = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return _d.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return _d.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return _d.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { _d[key] = value; }
		public static void SetFloat(string key, float value) { _d[key] = value; }
		public static void SetString(string key, string value) { _d[key] = value; }
		internal static void DeleteAll() { _d.Clear(); }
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
