/*
 * Prompt asking the player to like a social page. Liking stores a "liked" status, opens the page,
 * refills stamina and closes half a second later. "Never" stores its own status, and "later" just
 * closes. Start resets the persistent timer, so canLike's one-day cooldown counts from each
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OverlayLikeOurApp : OverlayAlert {
  public static string SAVE_PREFIX = "OverlayLikeOurApp";

  [SerializeField]
  private Button _rateButton;
  [SerializeField]
  private Button _laterButton;
  [SerializeField]
  private Button _neverButton;

  public override void Awake () {
    base.Awake();
  }

  // Use this for initialization
  public virtual void Start () {
    _rateButton.onClick.AddListener(onLikeClick);
    _laterButton.onClick.AddListener(onLaterClick);
    _neverButton.onClick.AddListener(onNeverClick);

    PersitantTimers.resetCounter(SAVE_PREFIX + "time");
  }

  public override void OnDestroy () {
    base.OnDestroy();

    _rateButton.onClick.RemoveAllListeners();
    _laterButton.onClick.RemoveAllListeners();
    _neverButton.onClick.RemoveAllListeners();
  }

  private void onLaterClick() {
    close();
  }

  private void onLikeClick() {
    PlayerPrefs.SetString(OverlayLikeOurApp.SAVE_PREFIX + "status", "liked");

    Application.OpenURL(getLikeLink());
    StaminaManager.script.refillStamina(Vector2.zero);
    // Invoke by name delays closing by 0.5 s after the link opens.
    Invoke("close", 0.5f);
  }

  private string getLikeLink() {
    string link = "https://www.facebook.com/ElsaRex";
    return link;
  }

  private void onNeverClick() {
    PlayerPrefs.SetString(OverlayLikeOurApp.SAVE_PREFIX + "status", "never");
    close();
  }

  /// <summary>
  /// Returns true only when no liked or never status is stored, at least 86400 seconds have passed
  /// since the last reset, and 15 or more levels are unlocked.
  /// </summary>
  public static bool canLike() {
    string lastStatus = PlayerPrefs.GetString(OverlayLikeOurApp.SAVE_PREFIX + "status");
    if (lastStatus == "liked") {
      return false;
    } else if (lastStatus == "never") {
      return false;
    }

    // 1 * 24 * 3600 = 86400 seconds, which is one day.
    float cooldown = 1 * 24 * 3600;
    if (PersitantTimers.getPassedSeconds(OverlayLikeOurApp.SAVE_PREFIX + "time") < cooldown) {
      return false;
    }

    if (ProgressManager.script.levelProgress.numOfUnlockedLevels() < 15) {
      return false;
    }
    return true;
  }
}
