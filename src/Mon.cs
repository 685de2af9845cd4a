/*
 * Holds a colour, a life value and a text. Awake always overwrites life with 200.
 */
using UnityEngine;

public class Mon : MonoBehaviour {

	public Color startColor;
	public float life = 100f;
	public string text = "placeholder";

	private void Awake () {
		life = 200f;
	}

	public void SetText (string text) {
		this.text = text;
	}

	private void Update () {
	}
}
