using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD row of one objective; its image dims once the objective is completed.
/// </summary>
public class InGameObjective : MonoBehaviour {

	public Image image;

	private Objective _objective;

	public void SetObjective (Objective objective) {
		_objective = objective;
	}

	public void Update () {
		if ( _objective.completed ) {
			image.color = new Color(1, 1, 1, 0.3f);
		}
	}
}
