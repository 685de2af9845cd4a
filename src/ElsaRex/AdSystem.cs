using System;
using UnityEngine;
using UnityEngine.UI;

namespace ElsaRex {
    namespace Ads {
        /// <summary>
        /// Subclasses report ad progress through the dispatch methods, which keep the per-type
        /// cache status in step with the events.
        /// </summary>
        public abstract class AdSystem {
            public enum Type { INTERSTITIAL, REWARDED };
            public enum Response { SUCCESS, FAILED, WAIT, SKIPPED, NO_INTERNET, NO_FILL };
            public enum CacheStatus { NOT_CACHED, CACHING, IS_CACHED };

            CacheStatus interstitialCacheStatus = CacheStatus.NOT_CACHED;
            CacheStatus rewardedCacheStatus = CacheStatus.NOT_CACHED;
            /// <summary>The type whose show waits for its caching; another type's caching leaves it waiting.</summary>
            Type waitingType;

            protected bool debugMode = false;
            protected static Text debugTextArea = null;

            public delegate void AdSystemEvent(Type adType, Response response);
            public event AdSystemEvent onStarted;
            public event AdSystemEvent onCompleted;
            public event AdSystemEvent onSkipped;
            public event AdSystemEvent onFailed;
            public event AdSystemEvent onCachingStarted;
            public event AdSystemEvent onCachingCompleted;
            public event AdSystemEvent onCachingFailed;
            public delegate void AdPreloaderEvent();
            public event AdPreloaderEvent onShowPreloader;
            public event AdPreloaderEvent onHidePreloader;

            /// <summary>
            /// init runs from the base constructor, before any derived constructor body, so
            /// overrides cannot rely on values set there.
            /// </summary>
            public AdSystem() {
                init();
            }

            public virtual void init() { }

            public void SetDebug(bool debugEnabled = false, Text debugField = null) {
                this.debugMode = debugEnabled;
                AdSystem.debugTextArea = debugField;
            }

            public virtual bool isSupported() {
                return true;
            }

            public abstract void cacheRewarded();

            public abstract void cacheInterstitial();

            /// <summary>
            /// Unknown types report NOT_CACHED.
            /// </summary>
            public CacheStatus GetCacheStatus(Type type) {
                switch (type) {
                    case Type.INTERSTITIAL:
                        return interstitialCacheStatus;
                    case Type.REWARDED:
                        return rewardedCacheStatus;
                    default:
                        return CacheStatus.NOT_CACHED;
                }
            }

            /// <summary>
            /// Unknown types are ignored.
            /// </summary>
            private void SetCacheStatus(Type type, CacheStatus status) {
                switch (type) {
                    case Type.INTERSTITIAL:
                        this.interstitialCacheStatus = status;
                        break;
                    case Type.REWARDED:
                        this.rewardedCacheStatus = status;
                        break;
                }
            }

            /// <summary>
            /// Dispatches the "AD has started" event.
            /// </summary>
            protected void dispatchStarted(Type adType, Response response) {
                debugLog(adType, response);
                // Showing an ad uses up the cached one. Every dispatch except caching started and
                // completed resets the status to NOT_CACHED.
                SetCacheStatus(adType, CacheStatus.NOT_CACHED);
                if (onStarted != null) {
                    onStarted(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD has completed" event.
            /// </summary>
            protected void dispatchCompleted(Type adType, Response response) {
                debugLog(adType, response);
                SetCacheStatus(adType, CacheStatus.NOT_CACHED);
                if (onCompleted != null) {
                    onCompleted(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD has skipped" event.
            /// </summary>
            protected void dispatchSkipped(Type adType, Response response) {
                debugLog(adType, response);
                SetCacheStatus(adType, CacheStatus.NOT_CACHED);
                if (onSkipped != null) {
                    onSkipped(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD has failed" event.
            /// </summary>
            protected void dispatchFailed(Type adType, Response response) {
                debugLog(adType, response);
                SetCacheStatus(adType, CacheStatus.NOT_CACHED);
                if (onFailed != null) {
                    onFailed(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD started processing" event. This is dispatched when an AD load is initiated, but
            /// not yet ready.
            /// </summary>
            protected void dispatchCachingStarted(Type adType, Response response) {
                debugLog(adType, response);
                // CACHING is the only state in which the show methods wait instead of showing.
                SetCacheStatus(adType, CacheStatus.CACHING);
                if (onCachingStarted != null) {
                    onCachingStarted(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD caching completed" event. This is dispatched when an AD has loaded and is
            /// ready to be shown.
            /// </summary>
            protected void dispatchCachingCompleted(Type adType, Response response) {
                debugLog(adType, response);
                SetCacheStatus(adType, CacheStatus.IS_CACHED);
                // The status is set before handlers run, so they already see IS_CACHED.
                if (onCachingCompleted != null) {
                    onCachingCompleted(adType, response);
                }
            }

            /// <summary>
            /// Dispatches the "AD caching failed" event. This is dispatched when an AD load could not be
            /// completed.
            /// </summary>
            protected void dispatchCachingFailed(Type adType, Response response) {
                debugLog(adType, response);
                SetCacheStatus(adType, CacheStatus.NOT_CACHED);
                if (onCachingFailed != null) {
                    onCachingFailed(adType, response);
                }
            }

            protected void debugLog(Type adType, Response response) {
                if (debugMode) {
                    string debugMsg = adType + ": " + response;
                    UnityEngine.Debug.Log(debugMsg);
                    if (AdSystem.debugTextArea != null) {
                        AdSystem.debugTextArea.text += debugMsg + "\n";
                    }
                }
            }

            /// <summary>
            /// The base only handles waiting. If a rewarded ad is still caching, it shows the
            /// preloader and calls again once caching completes; overrides do the actual showing.
            /// A second waiting call subscribes nothing twice.
            /// </summary>
            public virtual void showRewarded(bool pauseUntilReadyThenShow = false) {
                if (pauseUntilReadyThenShow && GetCacheStatus(Type.REWARDED) == CacheStatus.CACHING) {
                    waitingType = Type.REWARDED;
                    ShowCacheOverlay();
                    onCachingCompleted -= ShowAfterPreloadingIsComplete;
                    onCachingCompleted += ShowAfterPreloadingIsComplete;
                }
            }

            public virtual void showInterstitial(bool pauseUntilReadyThenShow = false) {
                if (pauseUntilReadyThenShow && GetCacheStatus(Type.INTERSTITIAL) == CacheStatus.CACHING) {
                    waitingType = Type.INTERSTITIAL;
                    ShowCacheOverlay();
                    onCachingCompleted -= ShowAfterPreloadingIsComplete;
                    onCachingCompleted += ShowAfterPreloadingIsComplete;
                }
            }

            // Helper function to show the overlay when waiting for ADs to load
            protected void ShowCacheOverlay() {
                // Hiding is hooked to both completion and failure, so the preloader closes either
                // way.
                onCachingCompleted -= HideCacheOverlay;
                onCachingFailed -= HideCacheOverlay;
                onCachingCompleted += HideCacheOverlay;
                onCachingFailed += HideCacheOverlay;

                if (onShowPreloader != null) {
                    onShowPreloader();
                }
            }

            protected void HideCacheOverlay(Type adType, Response response) {
                if (adType != waitingType) {
                    return;
                }
                onCachingCompleted -= HideCacheOverlay;
                onCachingFailed -= HideCacheOverlay;
                // Also drops the deferred show so a failed cache never shows an ad later. A
                // removal made during a dispatch does not affect the delegate already being
                // invoked.
                onCachingCompleted -= ShowAfterPreloadingIsComplete;

                if (onHidePreloader != null) {
                    onHidePreloader();
                }
            }

            /// <summary>
            /// Unsubscribes itself first so the ad is shown once. The repeat call uses the default
            /// false, so it never waits again. Another type's caching is not the one waited for.
            /// </summary>
            private void ShowAfterPreloadingIsComplete(Type adType, Response response) {
                if (adType != waitingType) {
                    return;
                }
                onCachingCompleted -= ShowAfterPreloadingIsComplete;
                switch (adType) {
                    case Type.INTERSTITIAL:
                        showInterstitial();
                        break;
                    case Type.REWARDED:
                        showRewarded();
                        break;
                }
            }

        }
    }
}
