using UnityEngine;

/// <summary>
/// One quest of a level, a child of its IlliObjectives.
/// </summary>
public class Objective : MonoBehaviour {

	[SerializeField] private string id;

	/// <summary>
	/// True once gameplay has completed it in this play.
	/// </summary>
	public bool completed { get; private set; }

	public string getId () {
		return id;
	}

	/// <summary>
	/// Called by gameplay (sent as a message) when the player completes it.
	/// </summary>
	public void Complete () {
		completed = true;
	}
}
