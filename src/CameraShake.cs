using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {

	public static CameraShake Instance;

	public float duration = 0.4f;
	public float amount = 0.2f;

	private float _timeLeft;

	public void Awake () {
		Instance = this;
	}

	/// <summary>
	/// A call during a shake lengthens it; the camera goes back to where it was.
	/// </summary>
	public void PowerRayShake () {
		bool idle = _timeLeft <= 0;
		_timeLeft = duration;
		if ( idle ) {
			StartCoroutine(Shake());
		}
	}

	private IEnumerator Shake () {
		Vector3 rest = transform.localPosition;
		for ( ; _timeLeft > 0; _timeLeft -= Time.deltaTime ) {
			transform.localPosition = rest + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			yield return null;
		}
		transform.localPosition = rest;
	}
}
