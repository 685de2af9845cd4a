/*
 * Drives the ad system from Ads.GetSystem through caching, showing and failure. It checks each ad
 * type's cache status, the order of the ad events and whether the preloader object is present,
 * letting time pass with Do wait steps and switching the network with AdNetwork.Online.
 */
using System.Collections.Generic;
using ElsaRex.Ads;
using UnityEngine;
using Xunit;
using S = ElsaRex.Ads.AdSystem.CacheStatus;
using T = ElsaRex.Ads.AdSystem.Type;

public class AdTests : Play {
	[Fact]
	public void AnAdCachesByTypeThenPlaysWithItsEvents () {
		AdSystem ads = Ads.GetSystem();
		Assert.IsType<AdSystemFyber>(ads);
		List<string> seen = new List<string>();
		ads.onCachingCompleted += (t, r) => seen.Add("cached " + t);
		ads.onStarted += (t, r) => seen.Add("started");
		ads.onCompleted += (t, r) => seen.Add("completed");
		ads.cacheInterstitial();
		// Cache status is kept per type, so caching the interstitial leaves the rewarded type
		// untouched.
		Assert.Equal(S.CACHING, ads.GetCacheStatus(T.INTERSTITIAL));
		Assert.Equal(S.NOT_CACHED, ads.GetCacheStatus(T.REWARDED));
		Do("wait 1");
		Assert.Equal(S.IS_CACHED, ads.GetCacheStatus(T.INTERSTITIAL));
		ads.showInterstitial();
		Do("wait 3");
		Assert.Equal(new[] { "cached INTERSTITIAL", "started", "completed" }, seen);
		// Showing uses up the cached interstitial, so it must be cached again before another show.
		Assert.Equal(S.NOT_CACHED, ads.GetCacheStatus(T.INTERSTITIAL));
	}

	[Fact]
	public void AWaitingRewardedShowIsNotTakenByTheInterstitialCachedFirst () {
		AdSystem ads = Ads.GetSystem();
		List<T> started = new List<T>();
		ads.onStarted += (t, r) => started.Add(t);
		ads.cacheInterstitial();
		ads.cacheRewarded();
		ads.showRewarded(true);
		Do("wait 1");
		Assert.Null(Host.Find("preloader(Clone)"));
		Assert.Equal(new[] { T.REWARDED }, started);
	}

	[Fact]
	public void AFailedLoadHidesThePreloaderAndFailsTheWaitingShowWithoutShowingIt () {
		AdSystem ads = Ads.GetSystem();
		List<AdSystem.Response> failed = new List<AdSystem.Response>();
		int started = 0;
		ads.onFailed += (t, r) => failed.Add(r);
		ads.onStarted += (t, r) => started++;
		Fyber.AdNetwork.Online = false;
		ads.showRewarded();
		ads.cacheRewarded();
		ads.showRewarded(true);
		Assert.NotNull(Host.Find("preloader(Clone)"));
		Do("wait 1");
		Assert.Null(Host.Find("preloader(Clone)"));
		Fyber.AdNetwork.Online = true;
		ads.cacheRewarded();
		Do("wait 4");
		// Caching once back online must not revive the show that already failed, so onStarted
		// never fires.
		Assert.Equal(0, started);
		Assert.Equal(new[] { AdSystem.Response.NO_INTERNET, AdSystem.Response.NO_INTERNET }, failed);
	}
}
