using System.Collections;
using UnityEngine;

/// <summary>
/// Punches the scale up and back to the rest scale recorded at Awake.
/// </summary>
public class ClickAnimation : MonoBehaviour {

	public float punch = 0.2f;
	public float duration = 0.3f;

	private Vector3 _restScale;

	public void Awake () {
		_restScale = transform.localScale;
	}

	public IEnumerator PunchScale () {
		for ( float t = 0; t < duration; t += Time.deltaTime ) {
			transform.localScale = _restScale * (1 + punch * Mathf.Sin(t / duration * Mathf.PI));
			yield return null;
		}
		transform.localScale = _restScale;
	}

	public virtual void doPunchScaleAnimation () {
		StartCoroutine(PunchScale());
	}
}
