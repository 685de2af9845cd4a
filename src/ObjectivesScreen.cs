/*
 * Shows the objectives completed in this run one after another. Awake takes the completed list
 * from IlliObjectives before asking it to mark them completed. ShowNextObjective builds an
 * ObjectiveVisualLarge for the head of that queue, starts it, and hooks itself to the visual's
 * onAnimationDone so the queue keeps advancing. Each visual gets its title and reward from the
 * serialized ObjectiveCollection for the current scene, plus a copy of the matching large
 * indicator from ObjectiveVisuals. When the queue runs out, onObjectivesShown is raised, 0.5 s
 * late if there was nothing to show at all.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ObjectivesScreen : MonoBehaviour {

	public delegate void ObjectivesShown ();
	public ObjectiveVisualLarge objectiveContainerPrefab;
	public RectTransform objectivesContainer; 
	public ObjectivesScreen.ObjectivesShown onObjectivesShown;

	[SerializeField] private ObjectiveCollection _collectionObjectives;

	private List<Objective> _completedObjectives;
	private ObjectiveVisualLarge _currentObjectiveVisual;
	private int _animationNumber = 0;
	private bool _firstObjective = true;

	public void Awake () {
		_completedObjectives = IlliObjectives.script.GetAllCompletedObjectives();
		IlliObjectives.script.MarkCompletedObjectivesAsCompleted();
	}

	public int ObjectivesCleared () {
		// Counts what is still queued, so the number drops as objectives are shown.
		return _completedObjectives.Count;
	}

	public void ShowCompletedObjectives (){
		ShowNextObjective();
	}

	private void ClearCurrentObjectiveVisual () {
		if ( _currentObjectiveVisual != null ) {
			// Unsubscribing keeps the old visual's later onAnimationDone from moving the queue on
			// a second time.
			_currentObjectiveVisual.onAnimationDone -= ShowNextObjective;
			_currentObjectiveVisual.indicator.Hide();
		}
	}

	/// <summary>
	/// Skip starts the current visual's shrink. The ShowNextObjective call that follows
	/// unsubscribes from it first, so its later onAnimationDone does not advance the queue again.
	/// </summary>
	public void SkipToNextObjective () {
		_currentObjectiveVisual.Skip();
		ShowNextObjective();
	}

	/// <summary>
	/// The counter is incremented before it is returned, so the first visual gets 1.
	/// </summary>
	private int GetAnimationNumber() {
		_animationNumber++;
		return _animationNumber;
	}

	private void ShowNextObjective () {
		ClearCurrentObjectiveVisual();

		if ( _completedObjectives.Count > 0 ) {
			ObjectiveVisualLarge objectiveVisual = CreateObjective(_completedObjectives[0]);
			objectiveVisual.onAnimationDone += ShowNextObjective;
			objectiveVisual.startStateAnimation();

			_currentObjectiveVisual = objectiveVisual;
			// The head is removed only after its visual is built. For example, with three
			// completed objectives, the fourth call finds the list empty and raises
			// onObjectivesShown.
			_completedObjectives.RemoveAt(0);
		}
		else {
			// _firstObjective is still true here only when the list was empty on the very first
			// call.
			if (_firstObjective) {
				Invoke ("invokeCallObjectivesShown", 0.5f);
			} else {
				onObjectivesShown();
			}
		}
		_firstObjective = false;
	}

	private void invokeCallObjectivesShown () {
		onObjectivesShown();
	}

	private ObjectiveVisualLarge CreateObjective (Objective objective) {
		ObjectiveVisualLarge objectiveVisual = Instantiate(objectiveContainerPrefab);
		objectiveVisual.animationNumber = GetAnimationNumber();
		// Application.loadedLevelName is the current scene's name, which matches the sceneName
		// part of the collection's key.
		ObjectiveDTO objectiveDto = _collectionObjectives.getItemById(Application.loadedLevelName, objective.getId());
		// An objective missing from the collection falls back to the title "-" and a reward of 0.
		if ( objectiveDto == null ) {
			objectiveDto = new ObjectiveDTO();
			objectiveDto.objectiveName = "-";
			objectiveDto.objectiveDescription = "-";
		}
		
		objectiveVisual.objective = objective;
		objectiveVisual.SetTitle(objectiveDto.objectiveName);
		objectiveVisual.SetReward(objectiveDto.coinReward);
		objectiveVisual.transform.SetParent(objectivesContainer, false);

		Vector3 position = objectiveVisual.transform.position;
		position.z -= 0.2f;
		objectiveVisual.transform.position = position;
		ObjectiveLargeIndicator largeIndicator = ObjectiveVisuals.script.getFromId(objective.getId()).largeIndicator;
		// These settings are made on the indicator that ObjectiveVisuals references, not only on
		// the copy. The copy inherits them, so its Animation does not autoplay and it starts
		// active with an identity rotation and unit scale.
		largeIndicator.GetComponent<Animation>().playAutomatically = false;
		largeIndicator.gameObject.SetActive(true);
		largeIndicator.transform.localRotation = Quaternion.identity;
		largeIndicator.transform.position = Vector3.zero;
		largeIndicator.transform.localScale = Vector3.one;
		ObjectiveLargeIndicator indicatorInstance = Instantiate(largeIndicator);
		indicatorInstance.transform.SetParent(objectiveVisual.transform, false);
		// The local z of -40 and the scale of 20 are relative to the visual's transform, set just
		// above.
		indicatorInstance.transform.localPosition = new Vector3(0,0,-40);
		indicatorInstance.transform.localScale = Vector3.one*20;
		objectiveVisual.setIndicator( indicatorInstance);
		
		// Every sorting order in the indicator is offset by the value OverlayManager returns.
		objectiveVisual.incSortingOrder(OverlayManager.script.GetSortingOrderForTop());

		return objectiveVisual;
	}
}
