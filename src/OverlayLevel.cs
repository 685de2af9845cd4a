/*
 * Base for end-of-level overlays. It shows the level number, gives free levels a different retry
 * button sprite, fills the objectives panel on open, and handles retry and play-next.
 * _hasClickRetry latches after the first accepted retry or next, so repeated clicks during the
 * delayed reload are ignored. When retry cannot spend stamina, it opens the energy overlay set to
 * close itself on refill, and its onClosed handler retries if stamina is then available.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class OverlayLevel : Overlay {
  public Text levelNumberText;

  protected bool _hasClickRetry;

  [SerializeField]
  private LevelInfoCollection _levelInfo;
  private OverlayEnergy _overlayEnergy;
  [SerializeField]
  private Transform _buttonRetry;

  [SerializeField]
  private Image _retryButtonBackground;
  [SerializeField]
  private Sprite _freeCircle;

  public ObjectivesUIPanel objectivesUI;
  [SerializeField]
  private ObjectiveCollection _objectivesCollection;

  protected int remainingObjectives = 0;

  public override void Awake() {
    base.Awake();

    // The displayed number is the level id plus one; for example, id 0 shows as 1.
    int index = Levels.script.getIdForLevel(Application.loadedLevelName) + 1;
    levelNumberText.text = index.ToString();

    LevelInfoDTO info = _levelInfo.getItemById(Application.loadedLevelName, "LevelInfo");

    if (info.isFree) {
      _retryButtonBackground.sprite = _freeCircle;
    }
  }

  public void SetObjectives() {
    int id = Levels.script.getIdForLevel(Application.loadedLevelName);
    objectivesUI.UpdateObjectives(_objectivesCollection.getCollectionBySceneName(Application.loadedLevelName), id);
  }

  public override void open() {
    SetObjectives();
    // This is read after SetObjectives so the count matches the panel just updated.
    remainingObjectives = objectivesUI.remainingObjectives;
    base.open();
  }

  public override void animateOpen() {
    objectivesUI.show(showTime, 0.5f);
  }

  public void RetryLevel() {
    if (_hasClickRetry) {
      return;
    }

    LevelInfoDTO info = _levelInfo.getItemById(Application.loadedLevelName, "LevelInfo");
    // Free levels reload after 0.2 s without spending stamina.
    if (info != null && info.isFree) {
      _hasClickRetry = true;
      Invoke("delayedReload", 0.2f);
      return;
    }

    // Spending stamina gates the reload. The retry button's position, or Vector3.zero when no
    // button is set, is passed with the call.
    if (StaminaManager.script.useStamina(_buttonRetry != null ? _buttonRetry.transform.position : Vector3.zero)) {
      _hasClickRetry = true;
      Invoke("delayedReload", 1f);
    } else {
      _hasClickRetry = false;

      _overlayEnergy = OverlayManager.script.GetOverlay<OverlayEnergy>();
      _overlayEnergy.onClosed += onEnergyOverlayCloseRetry;
      _overlayEnergy.autoCloseOnEnergyRefill = true;
      OverlayManager.script.AddOverlay(_overlayEnergy, false);
    }
  }

  public override void OnDestroy() {
    base.OnDestroy();

    if (_overlayEnergy != null) {
      _overlayEnergy.onClosed -= onEnergyOverlayCloseNext;
      _overlayEnergy.onClosed -= onEnergyOverlayCloseRetry;
    }
  }

  public virtual void PlayNext() {
    if (_hasClickRetry) {
      return;
    }

    SessionData.script.autoPlayLevel = Levels.script.getIdForLevel(Application.loadedLevelName);
    _hasClickRetry = true;
    ScreenManager.script.gotoSelector();
  }

  private void onEnergyOverlayCloseRetry(UIComponent overlay) {
    _overlayEnergy.onClosed -= onEnergyOverlayCloseRetry;

    // The retry repeats only if stamina arrived, so closing the energy overlay without a refill
    // leaves the player on this overlay.
    if (StaminaManager.script.HasStamina()) {
      RetryLevel();
    }
  }

  private void onEnergyOverlayCloseNext(UIComponent overlay) {
    _overlayEnergy.onClosed -= onEnergyOverlayCloseNext;

    if (StaminaManager.script.HasStamina()) {
      PlayNext();
    }
  }

  private void DelayedBackToLevelSelector() {
    ScreenManager.script.gotoSelector();
  }

  protected virtual void delayedReload() {
    ScreenManager.script.reloadScene();
  }
}
