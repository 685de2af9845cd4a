using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The overlay's dim background: a click on it dismisses the overlay it belongs to.
/// </summary>
public class FullscreenDismissOverlay : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick (PointerEventData eventData) {
		Overlay overlay = GetComponentInParent<Overlay>();
		// A closing overlay is not dismissed twice
		if ( overlay.isOpen() ) {
			overlay.DismissClicked();
		}
	}
}
