/*
 * Rocks its transform around z along a sine wave with a random phase. The speed is randomized to
 * 60–140% of the set value. Hide tweens the y scale to 0.
 */
using UnityEngine;
using DG.Tweening;

public class LockLine : MonoBehaviour {

	private float _startRotation;

	public float speed;
	public float rotationAmount;

	void Start () {
		_startRotation = Random.Range(-3f, 3f);
		speed *= Random.Range(0.6f, 1.4f);
	}
	
	void Update () {
		float t = Time.timeSinceLevelLoad * speed;
		// rotationAmount is the peak angle in degrees.
		float s = Mathf.Sin (t + _startRotation);
		s *= rotationAmount;
		transform.localEulerAngles = new Vector3(0, 0, s);

	}

	public void Hide(float delay = 0f){
		transform.DOScaleY(0, 0.2f).SetDelay(delay);
	}
}
