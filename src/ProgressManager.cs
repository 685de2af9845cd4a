using UnityEngine;

/// <summary>
/// Unlocked levels and cleared objectives, kept in PlayerPrefs.
/// </summary>
public class ProgressManager : MonoBehaviour {

	public static ProgressManager script;

	public LevelProgress levelProgress = new LevelProgress();
	public ObjectiveProgress objectiveProgress = new ObjectiveProgress();

	public class LevelProgress {
		/// <summary>
		/// The first level is always open.
		/// </summary>
		public int numOfUnlockedLevels () {
			return Mathf.Max(1, PlayerPrefs.GetInt("unlocked_levels"));
		}

		public void unlockLevel (int id) {
			PlayerPrefs.SetInt("unlocked_levels", Mathf.Max(numOfUnlockedLevels(), id + 1));
		}
	}

	/// <summary>
	/// Cleared objectives are stored as one "|"-separated list of "scene_id" keys.
	/// </summary>
	public class ObjectiveProgress {
		private string[] cleared () {
			return PlayerPrefs.GetString("cleared_objectives").Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
		}

		public int numOfClearedObjectives () {
			return cleared().Length;
		}

		public bool isCleared (string sceneName, string id) {
			return System.Array.IndexOf(cleared(), sceneName + "_" + id) != -1;
		}

		public void setCleared (string sceneName, string id) {
			if ( !isCleared(sceneName, id) ) {
				PlayerPrefs.SetString("cleared_objectives", PlayerPrefs.GetString("cleared_objectives") + "|" + sceneName + "_" + id);
			}
		}
	}

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void resetProgress () {
		PlayerPrefs.SetInt("unlocked_levels", 1);
		PlayerPrefs.SetString("cleared_objectives", "");
	}
}
