using UnityEngine;

/// <summary>
/// Shows short-lived texts made from a template.
/// </summary>
public class TextEffect : MonoBehaviour {

	public static TextEffect script;

	public TextEffectItem item2;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public TextEffectItem write (string text, TextEffectItem template) {
		TextEffectItem item = Instantiate(template);
		item.transform.SetParent(transform, false);
		item.SetText(text);
		return item;
	}
}
