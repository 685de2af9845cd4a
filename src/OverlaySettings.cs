/*
 * Settings overlay. It spins the settings icon a full turn on open and on close, binds a volume
 * slider to the main audio listener, and starts a progress reset through the hold-confirm overlay.
 * Awake copies the current volume into the slider, and each slider change writes the value back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElsaRex.Ads;

public class OverlaySettings : Overlay {
  public Graphic settingsIcon;

  [SerializeField]
  private Slider _volumeSlider;

  public override void Awake() {
    base.Awake();
    _volumeSlider.value = MainAudioListener.script.GetVolume();
  }

  public override void animateOpen() {
    // LocalAxisAdd turns the icon by -360 degrees from its current angle, and the opening spin
    // lasts twice showTime.
    settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, -360), showTime * 2, RotateMode.LocalAxisAdd);
    base.animateOpen();
  }

  public override void animateClose() {
    settingsIcon.transform.DOLocalRotate(new Vector3(0, 0, 360), hideTime, RotateMode.LocalAxisAdd);
    base.animateClose();
  }

  public void onRestorePurchase() {
    Debug.Log("RESTORE PURCHASES");
  }

  private void onAdShowed(AdSystem.Type adType, AdSystem.Response result) {
    Ads.GetSystem().onCompleted -= onAdShowed;
    Ads.GetSystem().onFailed -= onAdFailed;
    Debug.Log(result);
  }

  private void onAdFailed(AdSystem.Type adType, AdSystem.Response result) {
    Ads.GetSystem().onCompleted -= onAdShowed;
    Ads.GetSystem().onFailed -= onAdFailed;
    Debug.Log(result);
  }

  public void onResetProgress() {
    OverlayHoldConfirm resetOverlay = OverlayManager.script.GetOverlay<OverlayHoldConfirm>();
    resetOverlay.SetContent("RESET PROGRESS", "Warning, you will lose ALL progress!\nHold reset for 5 seconds.");
    resetOverlay.SetConfirmText("RESET");
    // The reset listener stays on the shared hold button until OverlayHoldConfirm clears all
    // holdClick listeners in its OnDestroy.
    resetOverlay.button.holdClick.AddListener(ProgressManager.script.resetProgress);
    OverlayManager.script.AddOverlay(resetOverlay, false);
  }

  public void onVolumeSlider() {
    Debug.Log("VOLUME SLIDER " + _volumeSlider.value);
    MainAudioListener.script.SetVolume(_volumeSlider.value);
  }
}
