using UnityEngine;
using System.Collections;

/// <summary>
/// The broken disc: Kaboom sends its pieces (children) outward from its centre.
/// </summary>
public class Explode : MonoBehaviour {

	public float speed = 3f;
	public float time = 0.5f;

	public void Kaboom () {
		StartCoroutine(Fly());
	}

	private IEnumerator Fly () {
		for ( float t = 0; t < time; t += Time.deltaTime ) {
			for ( int i = 0; i < transform.childCount; i++ ) {
				Transform piece = transform.GetChild(i);
				piece.localPosition += piece.localPosition.normalized * speed * Time.deltaTime;
			}
			yield return null;
		}
	}
}
