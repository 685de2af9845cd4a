/*
 * An OverlayBox alert with a title, body text and buttons. Awake saves the title and body as
 * authored, so the replace methods always substitute into those saved texts and repeated calls do
 * not pile up. AddButton clones a text-button prefab into the container and records it in buttons.
 * OnValidate rebuilds buttons from the container's children in the editor, and OnDestroy removes
 * each recorded button's click listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class OverlayAlert : OverlayBox {

	[SerializeField] private UnityEngine.UI.Button _defaultTextButtonPrefab;
	[SerializeField] private RectTransform _buttonContainer;
	
	public UnityEngine.UI.Text title;
	public UnityEngine.UI.Text content;
	
	public List<UnityEngine.UI.Button> buttons;
	
	private string _originalTitle; 
	private string _originalContent; 

	public override void Awake () {
		base.Awake();
		// A missing Text leaves an empty original, so replacing a placeholder in it yields an
		// empty string.
		_originalTitle = title != null ? title.text : string.Empty;
		_originalContent = content != null ? content.text : string.Empty;
	}

	public virtual void SetContent (string newTitle, string newContent) {
		// The title is upper-cased and the content is used as given. The saved originals do not
		// change, so a later replace starts again from the authored text.
		title.text = newTitle.ToUpper();
		content.text = newContent;
	}

	public UnityEngine.UI.Button AddButton (string buttonTitle) {
		// The container is shown once a button is added.
		_buttonContainer.gameObject.SetActive(true);
		UnityEngine.UI.Button button = Instantiate(_defaultTextButtonPrefab);
		button.transform.SetParent(_buttonContainer, false);
		button.GetComponentInChildren<UnityEngine.UI.Text>().text = buttonTitle;
		buttons.Add(button);
		return button;
	}

	public void replaceTitlePlaceHolder (string placeHolder, string replace) {
		// For example, with an original of "GET {n}", replacing "{n}" with "5" gives "GET 5", and
		// a second call with "7" gives "GET 7".
		title.text = _originalTitle.Replace(placeHolder, replace);
	}
	
	public void replaceContentPlaceHolder (string placeHolder, string replace) {
		content.text = _originalContent.Replace(placeHolder, replace);
	}

	public override void OnValidate () {
		if ( _buttonContainer == null ) {
			return;
		}
		UnityEngine.UI.Button[] buttonsFound = _buttonContainer.GetComponentsInChildren<UnityEngine.UI.Button>();
		if ( buttonsFound == null ) {
			return;
		}
		buttons = buttonsFound.ToList();
		// base.OnValidate runs only when the container is set; it fills contentBox from a
		// descendant named box.
		base.OnValidate();
	}

	public override void OnDestroy () {
		foreach ( var button in buttons ) {
			button.onClick.RemoveAllListeners();
		}
	}
}
