using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Plays the punch-scale animation when the pointer is released.
/// </summary>
public class UIClickAnimation : ClickAnimation, IPointerUpHandler {
  public void OnPointerUp(PointerEventData eventData) {
    doPunchScaleAnimation();
  }

  public override void doPunchScaleAnimation() {
    // A new enumerator is passed to StopCoroutine here, which does not match the running
    // coroutine, so an earlier punch can still be running.
    StopCoroutine(PunchScale());
    StartCoroutine(PunchScale());
  }
}
