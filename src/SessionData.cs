/*
 * A singleton that survives scene loads and holds one session-wide integer, autoPlayLevel.
 */
using UnityEngine;

public class SessionData : MonoBehaviour {

	public static SessionData script;

	public int autoPlayLevel;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}
}
