/*
 * Animates an Image's fill amount. Show resets it to empty and fills to 1 over showSpeed seconds,
 * while Hide empties it from its current amount over hideSpeed seconds. Each first stops any
 * running fill, so the last call wins.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A line image that draws itself by its fill amount.
/// </summary>
public class DrawLineAnimated : MonoBehaviour {

	public float showSpeed = 0.5f;
	public float hideSpeed = 0.5f;

	public void Show () {
		GetComponent<Image>().fillAmount = 0;
		StopAnimation();
		StartCoroutine(Fill(1, showSpeed));
	}

	public void Hide () {
		StopAnimation();
		StartCoroutine(Fill(0, hideSpeed));
	}

	public void StopAnimation () {
		StopAllCoroutines();
	}

	private IEnumerator Fill (float to, float time) {
		Image line = GetComponent<Image>();
		float from = line.fillAmount;
		for ( float t = 0; t < time; t += Time.deltaTime ) {
			line.fillAmount = Mathf.Lerp(from, to, t / time);
			yield return null;
		}
		// The end value is set exactly because the loop stops short of it, and at once when time
		// is zero or less.
		line.fillAmount = to;
	}
}
