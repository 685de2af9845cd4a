/*
 * Lists a level's objectives, marking the ones saved as cleared, counts the rest, and fades the
 * panel's graphics in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The level overlay's list of the level's objectives, cleared ones marked.
/// </summary>
public class ObjectivesUIPanel : MonoBehaviour {

	public Text text;
	public int remainingObjectives;

	public void UpdateObjectives (ObjectiveCollection collection, int levelId) {
		remainingObjectives = 0;
		text.text = "";
		foreach ( ObjectiveDTO dto in collection.list ) {
			// Whether an objective is cleared comes from saved progress, looked up by scene name
			// and objective id.
			bool cleared = ProgressManager.script.objectiveProgress.isCleared(dto.sceneName, dto.id);
			if ( !cleared ) {
				remainingObjectives++;
			}
			text.text += (cleared ? "[x] " : "[ ] ") + dto.objectiveName + "\n";
		}
	}

	public void show (float time, float delay) {
		foreach ( Graphic target in GetComponentsInChildren<Graphic>() ) {
			Color color = target.color;
			// Alpha is set to zero first, so each fade starts from invisible once the delay has
			// passed.
			color.a = 0;
			target.color = color;
			target.DOFade(1, time).SetDelay(delay);
		}
	}
}
