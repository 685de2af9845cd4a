using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// An overlay's dim/shine layer: a Graphic with its own Canvas.
/// </summary>
public class ScreenTransition : MonoBehaviour {

	public void goIn (float time) {
		GetComponentInChildren<Graphic>().DOFade(1, time);
	}

	public void goOut (float time) {
		GetComponentInChildren<Graphic>().DOFade(0, time);
	}

	public void SetSortingOrder (int order) {
		GetComponent<Canvas>().sortingOrder = order;
	}
}
