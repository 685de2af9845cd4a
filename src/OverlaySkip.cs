/*
 * Lets the player skip a level by watching a rewarded ad. A completed ad unlocks the next level
 * id, tracks analytics, raises onLevelSkipped and closes the overlay. Skipped, failed or offline
 * results show a matching alert, track an event, cache a fresh ad and detach the handlers from the
 * shared ad system.
 */
using UnityEngine;
using ElsaRex.Ads;

public class OverlaySkip : OverlayBox {
  public delegate void LevelSkipped();
  public LevelSkipped onLevelSkipped;

  public override void Awake() {
    base.Awake();
    // Listeners are added in Awake and again on each skip click, and removed after each ad result,
    // so each show's one result is handled.
    addAdListeners();
    AdSystem ad = Ads.GetSystem();
    ad.cacheRewarded();
  }

  public override void OnDestroy() {
    removeAdListeners();
    base.OnDestroy();
  }

  public void skipClick() {
    AdSystem ad = Ads.GetSystem();
    if (ad.GetCacheStatus(AdSystem.Type.REWARDED) != AdSystem.CacheStatus.IS_CACHED) {
      ad.cacheRewarded();
    }
    // Removing before adding keeps a single copy of each handler, even when Awake's subscription
    // is still in place.
    removeAdListeners();
    addAdListeners();
    ad.showRewarded();
  }

  private void onAdComplete(AdSystem.Type adType, AdSystem.Response result) {
    removeAdListeners();

    int id = Levels.script.getIdForLevel(Application.loadedLevelName);
    // This unlocks id + 1, the level after the current one; for example, on level id 4, level 5
    // opens.
    ProgressManager.script.levelProgress.unlockLevel(id + 1);

    AnalyticsManager.script.trackEvent("ads:rewarded:skip:success");
    Ads.GetSystem().cacheRewarded();

    // onLevelSkipped is a plain delegate field, so assigning to it replaces any earlier handler.
    // It runs before the overlay closes.
    if (onLevelSkipped != null) {
      onLevelSkipped();
    }
    close();
  }

  private void onAdFailed(AdSystem.Type adType, AdSystem.Response result) {
    if (result == AdSystem.Response.NO_INTERNET) {
      AnalyticsManager.script.trackEvent("ads:rewarded:skip:no_internet");
      OverlayAlert noInternet = OverlayManager.script.GetOverlay<OverlayAlert>();
      noInternet.SetContent("NO INTERNET", "You need to connect to the internet.");
      OverlayManager.script.AddOverlay(noInternet, false);
    } else if (result == AdSystem.Response.SKIPPED) {
      AnalyticsManager.script.trackEvent("ads:rewarded:skip:skipped");
      OverlayAlert skipped = OverlayManager.script.GetOverlay<OverlayAlert>();
      skipped.SetContent("SKIPPED", "You have to watch the ad\nto the end to get your reward.");
      OverlayManager.script.AddOverlay(skipped, false);
    } else {
      OverlayAlert error = OverlayManager.script.GetOverlay<OverlayAlert>();
      AnalyticsManager.script.trackEvent("ads:rewarded:skip:error");
      error.SetContent("OH NO!", "We could not show you a video,\ntry again soon!");
      OverlayManager.script.AddOverlay(error, false);
    }

    Ads.GetSystem().cacheRewarded();
    removeAdListeners();

    Debug.Log("OverlayEnergy:: Add failed or skipped. Not available or network problems. Result = " + result);
  }

  private void addAdListeners() {
    Ads.GetSystem().onCompleted += onAdComplete;
    Ads.GetSystem().onSkipped += onAdFailed;
    Ads.GetSystem().onFailed += onAdFailed;
  }

  private void removeAdListeners() {
    Ads.GetSystem().onCompleted -= onAdComplete;
    Ads.GetSystem().onSkipped -= onAdFailed;
    Ads.GetSystem().onFailed -= onAdFailed;
  }
}
