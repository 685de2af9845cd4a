using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's objectives (its Objective children) and their progress.
/// </summary>
public class IlliObjectives : MonoBehaviour {

	public static IlliObjectives script;

	private List<Objective> _clearedOnStart;

	public void Awake () {
		script = this;
		// Snapshot, so objectives recorded during the end screen still count as new.
		_clearedOnStart = getAllObjectives().FindAll(o => ProgressManager.script.objectiveProgress.isCleared(Application.loadedLevelName, o.getId()));
	}

	public List<Objective> getAllObjectives () {
		return new List<Objective>(GetComponentsInChildren<Objective>(true));
	}

	public bool wasObjectiveCompletedOnForehand (Objective objective) {
		return _clearedOnStart.Contains(objective);
	}

	public List<Objective> GetAllCompletedObjectives () {
		return getAllObjectives().FindAll(o => o.completed);
	}

	public void MarkCompletedObjectivesAsCompleted () {
		foreach ( Objective objective in GetAllCompletedObjectives() ) {
			ProgressManager.script.objectiveProgress.setCleared(Application.loadedLevelName, objective.getId());
		}
	}
}
