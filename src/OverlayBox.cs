/*
 * An Overlay whose content box slides in from above the screen on open and slides back up on
 * close. Both are DOTween anchored-position tweens around the resting position recorded in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class OverlayBox : Overlay {

	public UnityEngine.UI.Graphic contentBox;
	private Vector2 _startPos;

	public override void Awake () {
		// This is the resting position that both slides use.
		_startPos = contentBox.rectTransform.anchoredPosition;
		base.Awake();
	}

	public virtual void OnValidate () {
		if ( contentBox == null ) {
			Transform box = transform.FindRecursive("box");
			if ( box != null ) {
				contentBox = box.GetComponent<UnityEngine.UI.Graphic>();
			}
		}
	}

	public override void animateOpen () {
		// Offset by the screen height plus 100 so the box starts above view; on a 1080-high screen
		// it starts 1180 units higher.
		contentBox.rectTransform.anchoredPosition = new Vector2(_startPos.x, _startPos.y + Screen.height + 100);
		// The second SetEase argument is the overshoot amount, here tied to showTime.
		contentBox.rectTransform.DOAnchorPos(_startPos, 0.8f).SetEase(Ease.OutBack, showTime*0.8f).SetDelay(showTime*0.2f);
		animateLinesIn();
	}

	public override void animateClose () {
		// Killing the rect's tweens first stops an unfinished open slide from fighting the close.
		DOTween.Kill(contentBox.rectTransform);
		contentBox.rectTransform.DOAnchorPos(new Vector2(_startPos.x, _startPos.y + Screen.height + 100), hideTime*0.6f).SetEase(Ease.InBack, hideTime*0.4f);
        animateLinesOut();
	}
}
