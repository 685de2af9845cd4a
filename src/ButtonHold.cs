using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that must be held for holdTime: while pressed it counts the whole seconds left,
/// then raises holdClick; released early it raises mouseUp and starts over.
/// </summary>
public class ButtonHold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	[System.Serializable]
	public class CountEvent : UnityEvent<int> {}

	public UnityEvent mouseDown = new UnityEvent();
	public UnityEvent mouseUp = new UnityEvent();
	public UnityEvent holdClick = new UnityEvent();
	public CountEvent countEvent = new CountEvent();

	[SerializeField] private float holdTime = 5;

	private IEnumerator _hold;

	public void OnPointerDown (PointerEventData eventData) {
		_hold = Hold();
		StartCoroutine(_hold);
	}

	public void OnPointerUp (PointerEventData eventData) {
		if ( _hold != null ) {
			StopCoroutine(_hold);
			_hold = null;
		}
		mouseUp.Invoke();
	}

	private IEnumerator Hold () {
		mouseDown.Invoke();
		int shown = 0;
		// The slack absorbs the rounding of the summed frame times, so a hold of exactly holdTime counts
		for ( float t = 0; holdTime - t > 0.001f; t += Time.deltaTime ) {
			int left = Mathf.CeilToInt(holdTime - t);
			if ( left != shown ) {
				shown = left;
				countEvent.Invoke(left);
			}
			yield return null;
		}
		_hold = null;
		holdClick.Invoke();
	}
}
