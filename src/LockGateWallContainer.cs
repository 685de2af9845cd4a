/*
 * Animates wall pieces opening. Start records each piece's local position and scale. Unlock then
 * moves the pieces along a curve from the parent's origin out to those positions while stretching
 * them on x. ResetPos puts the recorded values back. Start must run before Unlock or ResetPos,
 * because both read the recorded arrays.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class LockGateWallContainer : MonoBehaviour {

	[SerializeField] private Transform[] _wallPiece;

	private Vector3[] _startPosition;
	private Vector3[] _startScale;

	[SerializeField] private AnimationCurve _stretchCurve;
	[SerializeField] private float _animSpeed = 0.55f;
	[SerializeField] private float _delay = 0.2f;

	void Start () {
		_startPosition = new Vector3[_wallPiece.Length];
		_startScale = new Vector3[_wallPiece.Length];
		for ( int i = 0; i < _wallPiece.Length; i++ ) {
			_startPosition[i] = _wallPiece[i].localPosition;
			_startScale[i] = _wallPiece[i].localScale;
		}
	}

	public void ResetPos () {
		for ( int i = 0; i < _wallPiece.Length; i++ ) {
			_wallPiece[i].localPosition = _startPosition[i];
			_wallPiece[i].localScale = _startScale[i];
		}
	}

	public IEnumerator Unlock () {
		yield return new WaitForSeconds(_delay);
		float t = 0;
		float stretchCurveFloat = 0;
		do {
			stretchCurveFloat = _stretchCurve.Evaluate(t);
			for ( int i = 0; i < _wallPiece.Length; i++ ) {
				// At a curve value of 0 every piece sits at the local origin; at 1 it is back at
				// its start position.
				_wallPiece[i].localPosition = Vector3.Lerp(Vector3.zero, _startPosition[i], stretchCurveFloat);
				// The x scale gains 1 minus the curve value plus t/(i+3). For example, with the
				// curve at 1 and t = 0.6, piece 0 gains 0.2 and piece 3 gains 0.1.
				_wallPiece[i].localScale = _startScale[i] + Vector3.right* (-stretchCurveFloat + 1f + t / (i + 3));
			}
			// At 0.55 a full pass takes about 1.8 s after the delay. The loop ends once t reaches
			// 1, so the last evaluated t is just below 1.
			t += Time.deltaTime * _animSpeed;
			yield return null;
		} while (t < 1);
	}
	
}
