using System.Text;
using UnityEngine;

/// <summary>
/// Game events; no analytics service is named, so they go to the log.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager script;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void trackEvent (string name) {
		Debug.Log("Analytics " + name);
	}

	/// <summary>
	/// Lower case; every character but letters, digits, ':' and '_' becomes '_'.
	/// </summary>
	public static string makeEventNameSafe (string name) {
		StringBuilder safe = new StringBuilder();
		foreach ( char c in name.ToLowerInvariant() ) {
			safe.Append(char.IsLetterOrDigit(c) || c == ':' || c == '_' ? c : '_');
		}
		return safe.ToString();
	}
}
