/*
 * Energy refill overlay. Watching a rewarded ad grants energyReward stamina, one button opens the
 * infinite energy purchase, and openEnergyUpgradeOverlay opens the energy upgrade. Awake preloads
 * a rewarded ad and subscribes to retention lightning and shop purchase events. A lightning gain
 * always closes the overlay, and a purchase closes it only if eternal_energy is owned. Each ad
 * click attaches result handlers to the shared ad system, and each handler detaches them before
 * reacting. Skips and failures show an alert chosen by the response, track an analytics event and
 * cache a fresh ad.
 */
using UnityEngine;
using UnityEngine.UI;
using ElsaRex.Ads;

public class OverlayEnergy : OverlayBox {
  [SerializeField]
  private Button _infiniteButton;
  [SerializeField]
  private Button _adButton;

  /// <summary>
  /// Callers such as OverlayLevel set this before opening. When true, a completed ad closes the
  /// overlay after granting stamina.
  /// </summary>
  public bool autoCloseOnEnergyRefill;

  public Text illiText;

  public int energyReward = 2;

  public override void Awake() {
    base.Awake();
    addButtonListeners();

    AdSystem ad = Ads.GetSystem();
    ad.cacheRewarded();
    Retention.script.onRetentionLightnings += onLightningGained;
    // Unsubscribes on the first purchase event or at destroy, so only the first purchase can close
    // this overlay.
    ShopManager.script.system.onPurchaseDone += OnPurchaseDone;
  }

  private void OnPurchaseDone() {
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    // A purchase that leaves eternal_energy unowned still unsubscribes, but the overlay stays
    // open.
    if (ShopManager.script.system.owns("eternal_energy")) {
      close();
    }
  }

  private void onLightningGained() {
    close();
  }

  public override void OnDestroy() {
    base.OnDestroy();
    Retention.script.onRetentionLightnings -= onLightningGained;
    ShopManager.script.system.onPurchaseDone -= OnPurchaseDone;
    removeAdListeners();
    removeButtonListeners();
  }

  private void addButtonListeners() {
    _infiniteButton.onClick.AddListener(onInfiniteClick);
    _adButton.onClick.AddListener(onAdClick);
  }

  private void removeButtonListeners() {
    _infiniteButton.onClick.RemoveListener(onInfiniteClick);
    _adButton.onClick.RemoveListener(onAdClick);
  }

  private void onInfiniteClick() {
    OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayInfiniteIAP>(), false);
  }

  private void onAdClick() {
    // With stamina already full the click does nothing: no ad is shown and no listeners are
    // attached.
    if (StaminaManager.script.IsFull()) {
      return;
    }
    AdSystem ad = Ads.GetSystem();
    if (ad.GetCacheStatus(AdSystem.Type.REWARDED) != AdSystem.CacheStatus.IS_CACHED) {
      ad.cacheRewarded();
    }
    // Ad listeners are added on each click, once, and removed on each result, so one click gets one
    // reward.
    removeAdListeners();
    ad.onCompleted += onAdComplete;
    ad.onSkipped += onAdFailed;
    ad.onFailed += onAdFailed;
    ad.showRewarded();
  }

  private void onAdComplete(AdSystem.Type adType, AdSystem.Response result) {
    removeAdListeners();
    // The stamina reward starts at the ad button's world position, which is its local origin
    // mapped through TransformPoint.
    StaminaManager.script.giveStamina(_adButton.GetComponent<RectTransform>().TransformPoint(Vector3.zero), energyReward, false);
    AnalyticsManager.script.trackEvent("ads:rewarded:success");
    Ads.GetSystem().cacheRewarded();

    if (autoCloseOnEnergyRefill) {
      close();
    }

    Debug.Log("OverlayEnergy:: Add showed, give energy. Result = " + result);
  }

  /// <summary>
  /// NO_INTERNET and SKIPPED each get their own alert and event; any other response falls through
  /// to the generic error alert.
  /// </summary>
  private void onAdFailed(AdSystem.Type adType, AdSystem.Response result) {
    if (result == AdSystem.Response.NO_INTERNET) {
      AnalyticsManager.script.trackEvent("ads:rewarded:no_internet");
      OverlayAlert noInternet = OverlayManager.script.GetOverlay<OverlayAlert>();
      noInternet.SetContent("NO INTERNET", "You need to connect to the internet.");
      OverlayManager.script.AddOverlay(noInternet, false);
    } else if (result == AdSystem.Response.SKIPPED) {
      AnalyticsManager.script.trackEvent("ads:rewarded:skipped");
      OverlayAlert skipped = OverlayManager.script.GetOverlay<OverlayAlert>();
      skipped.SetContent("SKIPPED", "You have to watch the ad\nto the end to get your reward.");
      OverlayManager.script.AddOverlay(skipped, false);
    } else {
      OverlayAlert error = OverlayManager.script.GetOverlay<OverlayAlert>();
      AnalyticsManager.script.trackEvent("ads:rewarded:error");
      error.SetContent("OH NO!", "We could not show you a video,\ntry again soon!");
      OverlayManager.script.AddOverlay(error, false);
    }

    // A fresh ad is cached after any failure so the next click has one to show.
    Ads.GetSystem().cacheRewarded();
    removeAdListeners();

    Debug.Log("OverlayEnergy:: Add failed or skipped. Not available or network problems. Result = " + result);
  }

  private void removeAdListeners() {
    Ads.GetSystem().onCompleted -= onAdComplete;
    Ads.GetSystem().onSkipped -= onAdFailed;
    Ads.GetSystem().onFailed -= onAdFailed;
  }

  public void openEnergyUpgradeOverlay() {
    OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayIncreaseEnergy>(), false);
  }
}
