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
}
