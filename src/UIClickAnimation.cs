using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the punch-scale animation when the pointer is released.
/// </summary>
public class UIClickAnimation : ClickAnimation, IPointerUpHandler {
  private IEnumerator _punch;

  public void OnPointerUp(PointerEventData eventData) {
    doPunchScaleAnimation();
  }

  public override void doPunchScaleAnimation() {
    // The running punch's own enumerator is stopped, so a new punch replaces an earlier one.
    if (_punch != null) StopCoroutine(_punch);
    _punch = PunchScale();
    StartCoroutine(_punch);
  }
}
