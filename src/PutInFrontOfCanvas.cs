using UnityEngine;

/// <summary>
/// Puts its Renderer one order above the canvas it sits in.
/// </summary>
public class PutInFrontOfCanvas : MonoBehaviour {

	public void PlaceInFrontOfCanvas () {
		GetComponent<Renderer>().sortingOrder = GetComponentInParent<Canvas>().sortingOrder + 1;
	}
}
