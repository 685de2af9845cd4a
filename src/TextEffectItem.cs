using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text shown for lifeTime seconds, then removed.
/// </summary>
public class TextEffectItem : MonoBehaviour {

	public float lifeTime = 1f;

	public void Awake () {
		Destroy(gameObject, lifeTime);
	}

	public void SetText (string text) {
		GetComponentInChildren<Text>().text = text;
	}
}
