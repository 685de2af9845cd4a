/*
 * Builds the in-game list of objectives that were not already completed before this run. Start
 * points the canvas at the camera named camera-ui, then creates one InGameObjective per remaining
 * objective under the ObjectivesPanel child, each with its small sprite from ObjectiveVisuals.
 * CreateObjectives first destroys what it built before, so calling it again refreshes the list.
 * When nothing is left to show, the title switches to a cleared message and moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectivesHUD : MonoBehaviour {

	private RectTransform _objectivesPanel;
	private List<InGameObjective> _currentObjectiveVisuals;

	public UnityEngine.UI.Text title;
	public InGameObjective objectivePrefab;

	public void Awake () {
		// Needs a direct child named ObjectivesPanel, because Find with a plain name does not
		// search deeper.
		_objectivesPanel = GetComponent<RectTransform>().Find("ObjectivesPanel").GetComponent<RectTransform>();
		_currentObjectiveVisuals = new List<InGameObjective>();
		if ( ScreenRecordMode.IsOn() ) {
			// Deactivating the object here also keeps Start from running until it is activated
			// again.
			gameObject.SetActive(false);
		}
	}

	public void Start () {
		// Find camera "camera-ui" to set camera
		Camera uiCamera = CameraUtils.findCameraByName("camera-ui");
		// If no enabled camera has that name, worldCamera is set to null.
		GetComponent<Canvas>().worldCamera = uiCamera;
		CreateObjectives();
	}

	public void DestroyCurrentObjectives () {
		// Guards a call made before Awake has created the list.
		if ( _currentObjectiveVisuals == null ){
			return;
		}
		foreach ( InGameObjective objective in _currentObjectiveVisuals ) {
			Destroy(objective.gameObject);
		}
		_currentObjectiveVisuals.Clear();
	}
	
	public void CreateObjectives () {
		DestroyCurrentObjectives();
		List<Objective> allObjectives = IlliObjectives.script.getAllObjectives();
		bool everythingIsCompleted = true;
		foreach ( var item in allObjectives ) {
			// Prevent objective from showing if it was completed on fohand
			if ( IlliObjectives.script.wasObjectiveCompletedOnForehand(item) ) {
				continue;
			}
			InGameObjective inGameObjective = Instantiate(objectivePrefab);
			Sprite smallImage = ObjectiveVisuals.script.getFromId(item.getId()).smallImage;
			inGameObjective.image.sprite = smallImage;
			inGameObjective.SetObjective(item);
			// Passing false keeps the prefab's layout values relative to the panel instead of
			// keeping its world position.
			inGameObjective.GetComponent<RectTransform>().SetParent(_objectivesPanel, false);
			_currentObjectiveVisuals.Add(inGameObjective);
			everythingIsCompleted = false;
		}
		// Also true when getAllObjectives returns an empty list.
		if ( everythingIsCompleted ) {
				title.text = "ALL QUESTS CLEARED";
				title.rectTransform.anchoredPosition = new Vector2(0, 5);
		}
	}
}
