using UnityEngine;

public class Levels : MonoBehaviour {

	public static Levels script;

	/// <summary>
	/// The level scene names in play order; a level's id is its index.
	/// </summary>
	public string[] levels;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public int getIdForLevel (string sceneName) {
		return System.Array.IndexOf(levels, sceneName);
	}
}
