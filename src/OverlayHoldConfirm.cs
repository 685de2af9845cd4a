/*
 * Confirmation alert driven by a hold button. While the button is held the content text fades out,
 * each count tick writes the number as a floating text effect, and releasing fades the text back
 * in. ConfirmClicked raises onConfirm if any listener is attached, then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayHoldConfirm : OverlayAlert {
  public ButtonHold button;

  public event OverlayEvent onConfirm;

  public override void Awake() {
    base.Awake();
    button.countEvent.AddListener(onCount);
    button.mouseDown.AddListener(hideText);
    button.mouseUp.AddListener(showText);
  }

  void check() {
    Debug.Log("test");
  }

  private void hideText() {
    content.CrossFadeColor(Color.clear, 0.2f, false, true);
  }

  private void showText() {
    content.CrossFadeColor(Color.white, 0.2f, false, true);
  }

  public override void OnDestroy() {
    // This also clears listeners added at runtime by other code, such as the reset action
    // OverlaySettings adds to holdClick.
    button.holdClick.RemoveAllListeners();
    button.countEvent.RemoveAllListeners();
    button.mouseUp.RemoveAllListeners();
    button.mouseDown.RemoveAllListeners();
    base.OnDestroy();
  }

  public void SetConfirmText(string newText) {
    button.transform.Find("Text").gameObject.GetComponent<Text>().text = newText;
  }

  private void onCount(int count) {
    TextEffectItem item = TextEffect.script.write(count.ToString(), TextEffect.script.item2);
    Vector2 pos = Vector2.zero;
    pos.y = 0.2f;
    item.transform.position = pos;
  }

  public void ConfirmClicked() {
    if (onConfirm != null) {
      onConfirm();
    }
    close();
  }
}
