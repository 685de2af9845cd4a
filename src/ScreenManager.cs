using UnityEngine;

public class ScreenManager : MonoBehaviour {

	public static ScreenManager script;

	public delegate void ScreenChange (string screen);
	/// <summary>
	/// Raised after each scene load with "level" for a level scene, else the scene's name.
	/// </summary>
	public event ScreenChange onScreenChange;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void gotoScene (string name) {
		Application.LoadLevel(name);
		if ( onScreenChange != null ) {
			onScreenChange(Levels.script.getIdForLevel(name) != -1 ? "level" : name);
		}
	}

	public void gotoSelector () {
		gotoScene("levelselector");
	}

	public void reloadScene () {
		gotoScene(Application.loadedLevelName);
	}

	public bool isLoadedSceneLevel () {
		return Levels.script.getIdForLevel(Application.loadedLevelName) != -1;
	}
}
