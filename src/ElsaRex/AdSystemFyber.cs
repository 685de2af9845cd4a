/*
 * Adapts an ad network's request-and-start calls to AdSystem's caching and showing flow. cache
 * requests one ad per type and keeps it in _ads. show plays the cached ad and maps how it ended
 * onto a completed, skipped or failed dispatch. A show asked to wait while a load runs is marked
 * in _waiting, and a failed load then reports that show as failed.
 */
using Fyber;

namespace ElsaRex {
    namespace Ads {
        /// <summary>
        /// The game's adapter over the Fyber network; reports everything through AdSystem's dispatch methods.
        /// </summary>
        public class AdSystemFyber : AdSystem {
            /// <summary>
            /// Both arrays are indexed by the ad type's number, so only types 0 and 1 fit.
            /// </summary>
            private Ad[] _ads = new Ad[2];
            /// <summary>A show per type that waits for the running load.</summary>
            private bool[] _waiting = new bool[2];

            public override void cacheRewarded() {
                cache(Type.REWARDED);
            }

            public override void cacheInterstitial() {
                cache(Type.INTERSTITIAL);
            }

            public override void showRewarded(bool pauseUntilReadyThenShow = false) {
                base.showRewarded(pauseUntilReadyThenShow);
                show(Type.REWARDED, pauseUntilReadyThenShow);
            }

            public override void showInterstitial(bool pauseUntilReadyThenShow = false) {
                base.showInterstitial(pauseUntilReadyThenShow);
                show(Type.INTERSTITIAL, pauseUntilReadyThenShow);
            }

            private Response noAd() {
                // A missing ad is reported as no fill when the network is online, otherwise as no
                // internet.
                return AdNetwork.Online ? Response.NO_FILL : Response.NO_INTERNET;
            }

            private void cache(Type type) {
                // Any status other than NOT_CACHED returns at once, so a call while loading or
                // after success requests nothing.
                if (GetCacheStatus(type) != CacheStatus.NOT_CACHED) {
                    return;
                }
                dispatchCachingStarted(type, Response.WAIT);
                // On success, the ad is stored before the completion is dispatched, and any
                // waiting mark is cleared.
                AdNetwork.Request(type.ToString(), ad => {
                    _ads[(int)type] = ad;
                    _waiting[(int)type] = false;
                    dispatchCachingCompleted(type, Response.SUCCESS);
                }, () => {
                    Response response = noAd();
                    dispatchCachingFailed(type, response);
                    // The base has dropped the waiting show; its caller still gets a result.
                    if (_waiting[(int)type]) {
                        _waiting[(int)type] = false;
                        dispatchFailed(type, response);
                    }
                });
            }

            private void show(Type type, bool wait) {
                // The base has deferred the show until caching completes.
                if (wait && GetCacheStatus(type) == CacheStatus.CACHING) {
                    _waiting[(int)type] = true;
                    return;
                }
                if (GetCacheStatus(type) != CacheStatus.IS_CACHED) {
                    dispatchFailed(type, noAd());
                    return;
                }
                // Started is dispatched before the ad runs.
                dispatchStarted(type, Response.SUCCESS);
                // Any end other than Watched or Closed is reported as failed.
                _ads[(int)type].Start(end => {
                    if (end == AdEnd.Watched) {
                        dispatchCompleted(type, Response.SUCCESS);
                    } else if (end == AdEnd.Closed) {
                        dispatchSkipped(type, Response.SKIPPED);
                    } else {
                        dispatchFailed(type, Response.FAILED);
                    }
                });
            }
        }
    }
}
