/*
 * Store rating prompt. Rating stores a "rated" status, opens the store page, refills stamina and
 * closes after 0.5 s. "Never" stores its own status, and "later" only closes. Start resets the
 * persistent timer under the same prefix, so canRate measures its cooldown from the last time this
 * overlay started.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OverlayRateOurApp : OverlayAlert {
  public static string SAVE_PREFIX = "overlay_rate_our_app_";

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
    _rateButton.onClick.AddListener(onRateClick);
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

  private void onRateClick() {
    PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX + "status", "rated");

    Application.OpenURL(getRateLink());
    // Stamina refills when the store page opens, before any rating is known.
    StaminaManager.script.refillStamina(Vector2.zero);
    Invoke("close", 0.5f);
  }

  private string getRateLink() {
    string link = "https://play.google.com/store/apps/details?id=com.elsarex.illi";
    return link;
  }

  private void onNeverClick() {
    PlayerPrefs.SetString(OverlayRateOurApp.SAVE_PREFIX + "status", "never");
    close();
  }

  /// <summary>
  /// A stored "rated" or "never" status stops the prompt for good.
  /// </summary>
  public static bool canRate() {
    string lastStatus = PlayerPrefs.GetString(OverlayRateOurApp.SAVE_PREFIX + "status");
    if (lastStatus == "rated") {
      return false;
    } else if (lastStatus == "never") {
      return false;
    }

    // The cooldown is 1 * 24 * 3600 = 86400 seconds; for example, 3600 seconds since the last
    // Start still returns false.
    float cooldown = 1 * 24 * 3600;
    if (PersitantTimers.getPassedSeconds(OverlayRateOurApp.SAVE_PREFIX + "time") < cooldown) {
      return false;
    }

    // This needs 25 unlocked levels, ten more than the like prompt's 15.
    if (ProgressManager.script.levelProgress.numOfUnlockedLevels() < 25) {
      return false;
    }
    return true;
  }
}
