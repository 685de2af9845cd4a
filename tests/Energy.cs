/*
 * Exercises energy, kept in the stamina pref, and the prompts around it. Each case seeds
 * PlayerPrefs and past timestamps, loads scenes and clicks named objects through Do. It then
 * checks the stamina count, which overlays are open and what was logged.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EnergyTests : Play {
	/// <summary>
	/// Writes now minus seconds, in UTC and in the current culture's default DateTime format, so
	/// the key reads as set that long ago.
	/// </summary>
	static void Ago (string key, int seconds) { PlayerPrefs.SetString(key, System.DateTime.UtcNow.AddSeconds(-seconds).ToString()); }

	static void ADayAgo () {
		// 90000 s is 25 hours, which is past a full day of 86400 s, for both the rate prompt and
		// the like prompt.
		Ago("overlay_rate_our_app_time", 90000);
		Ago("OverlayLikeOurApptime", 90000);
	}

	static string[] Alerts () {
		return Host.Objects().Select(g => g.GetComponent<OverlayAlert>()).Where(a => a != null && a.isOpen()).Select(a => a.title.text).ToArray();
	}

	[Fact]
	public void TheEnergyAdGivesTwoEnergy () {
		// Starting from 1 stamina, the watched ad adds two, giving 3.
		PlayerPrefs.SetInt("stamina", 1);
		Do("click hud-energy", "wait 1", "click energy-ad", "wait 3");
		Assert.Equal(3, Energy());
		Assert.NotNull(Open<OverlayEnergy>());
	}

	[Fact]
	public void AFullBarShowsNoAdAndAFailedAdOpensItsAlert () {
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Closed;
		Do("click hud-energy", "wait 1", "click energy-ad", "wait 4");
		Assert.Empty(Alerts());
		PlayerPrefs.SetInt("stamina", 1);
		Do("click energy-ad", "wait 3");
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Error;
		Do("wait 1", "click energy-ad", "wait 3");
		Fyber.AdNetwork.Online = false;
		Do("wait 1", "click energy-ad");
		// Each ad end gives its own alert: a closed ad gives SKIPPED, an error gives OH NO! and no
		// network gives NO INTERNET. The first click, on a full bar, opens none, and since no ad
		// pays out, stamina stays at 1.
		Assert.Equal(new[] { "SKIPPED", "OH NO!", "NO INTERNET" }, Alerts());
		Assert.Equal(1, Energy());
	}

	[Fact]
	public void EnergyButtonsOpenTheirOverlaysAndRetentionClosesIt () {
		Do("click hud-energy", "click energy-upgrade", "click energy-infinite");
		Assert.NotNull(Open<OverlayIncreaseEnergy>());
		Assert.NotNull(Open<OverlayInfiniteIAP>());
		PlayerPrefs.SetInt("stamina", 2);
		Ago("retention_time", 1300);
		Do("wait 5");
		Assert.Equal(4, Energy());
		Assert.Null(Open<OverlayEnergy>());
	}

	[Fact]
	public void TheInfinitePurchaseFailsAndClosesAndOwningItMakesEnergyUnlimited () {
		Do("click hud-energy", "click OverlayEnergy-dim", "wait 1");
		Do("click hud-energy", "click energy-infinite", "click buy", "wait 1");
		Assert.Null(Open<OverlayInfiniteIAP>());
		Assert.NotNull(Open<OverlayEnergy>());
		// Owning eternal_energy should close the energy overlay and disable the HUD energy button;
		// restarting a level afterwards should still read 5.
		ShopManager.script.system.Grant("eternal_energy");
		Do("wait 1");
		Assert.Null(Open<OverlayEnergy>());
		Assert.False(Host.Find("hud-energy").GetComponent<UnityEngine.UI.Button>().interactable);
		Do("load level1", "click hud-restart");
		Assert.Equal(5, Energy());
	}

	[Fact]
	public void SpendingAndGivingKeepToTheirRules () {
		StaminaManager s = StaminaManager.script;
		// From a full bar of 5, a spend of 6 is refused and a spend of 4 leaves 1. The give of 9
		// with false stops at 5. Reaching 7 needs the give with true to pass the full bar, while
		// neither the later give of 1 nor the refill brings it down.
		Assert.False(s.useStamina(Vector3.zero, 6));
		Assert.True(s.useStamina(Vector3.zero, 4));
		s.giveStamina(Vector3.zero, 9, false);
		Assert.Equal(5, Energy());
		s.giveStamina(Vector3.zero, 2, true);
		s.giveStamina(Vector3.zero, 1, false);
		s.refillStamina(Vector3.zero);
		Assert.Equal(7, Energy());
		Assert.True(s.IsFull() && !s.IsUnderPercent(0.2f));
	}

	[Fact]
	public void ALuckyLowBarAfterTenHoursIsOfferedARefillAd () {
		PlayerPrefs.SetInt("stamina", 0);
		Ago("OverlayChangeLightningsForAd", 36001);
		// Seed 14 is the seed the next case expects to bring the offer up; seed 0 does not.
		Random.InitState(14);
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Console output is captured so log lines can be counted below; finally restores the
		// writer even when a step fails.
		System.Console.SetOut(log);
		try {
			Do("load levelselector", "click lightning-ad");
			Assert.NotNull(Host.Find("preloader(Clone)"));
			Do("wait 1");
			Assert.Null(Host.Find("preloader(Clone)"));
			Do("wait 4");
		} finally {
			System.Console.SetOut(console);
		}
		Assert.Equal(5, Energy());
		Assert.Null(Open<OverlayChangeLightningsForAd>());
		// Its destroy opens nothing again.
		Assert.Single(Regex.Matches(log.ToString(), "overlay:open:ChangeLightningsForAd"));
	}

	[Fact]
	public void TheRefillOfferNeedsALowBarLuckAndTenHoursAndAnyResultClosesIt () {
		(int, int, int)[] cases = { (1, 14, 36001), (0, 0, 36001), (0, 14, 35000), (0, 14, 36001) };
		Fyber.AdNetwork.Online = false;
		// Every case but the last misses one condition: stamina 1, seed 0, or 35000 s, which is
		// under the 36000 s of ten hours.
		foreach ( var (energy, seed, ago) in cases ) {
			PlayerPrefs.SetInt("stamina", energy);
			Ago("OverlayChangeLightningsForAd", ago);
			Random.InitState(seed);
			Do("load levelselector");
			Assert.Equal(ago > 36000 && seed == 14 && energy == 0, Open<OverlayChangeLightningsForAd>() != null);
		}
		// Offline, the ad click fails; this still closes the offer and leaves stamina at 0.
		Do("wait 1", "click lightning-ad", "wait 1");
		Assert.Null(Open<OverlayChangeLightningsForAd>());
		Assert.Equal(0, Energy());
	}

	[Fact]
	public void RatingFromThePromptRefillsEnergyAndCloses () {
		PlayerPrefs.SetInt("stamina", 1);
		// With 25 levels unlocked and the prompt time 25 hours old, the rate prompt opens on the
		// level selector.
		PlayerPrefs.SetInt("unlocked_levels", 25);
		Ago("overlay_rate_our_app_time", 90000);
		Do("load levelselector", "click rate", "wait 1.2");
		Assert.Equal("rated", PlayerPrefs.GetString("overlay_rate_our_app_status"));
		Assert.Equal(5, Energy());
		Assert.Null(Open<OverlayRateOurApp>());
	}

	[Fact]
	public void APromptsTimeReadsTheSameAfterTheLanguageChanges () {
		CultureInfo was = CultureInfo.CurrentCulture;
		try {
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			// An empty time should be replaced by a fresh one when the level selector loads. th-TH
			// reads dates in the Buddhist calendar, 543 years ahead, so the result stays within
			// 0..5 s only if the stored time reads the same in both cultures.
			PlayerPrefs.SetString("overlay_rate_our_app_time", "");
			Do("load levelselector");
			CultureInfo.CurrentCulture = new CultureInfo("th-TH");
			Assert.InRange(PersitantTimers.getPassedSeconds("overlay_rate_our_app_time"), 0, 5);
		} finally {
			CultureInfo.CurrentCulture = was;
		}
	}

	[Fact]
	public void PromptsNeedTheirLevelsAndADayAndEachKeepsItsOwnAnswer () {
		// 15 levels bring up only the like prompt; the rate prompt needs the 25 levels set later.
		PlayerPrefs.SetInt("unlocked_levels", 15);
		ADayAgo();
		Do("load levelselector");
		Assert.Null(Open<OverlayRateOurApp>());
		Assert.NotNull(Open<OverlayLikeOurApp>());
		// like-later keeps the like prompt away through the immediate reload.
		Do("click like-later", "load levelselector");
		Assert.Null(Open<OverlayLikeOurApp>());
		PlayerPrefs.SetInt("unlocked_levels", 25);
		ADayAgo();
		Do("load levelselector");
		Assert.NotNull(Open<OverlayRateOurApp>());
		Do("click rate-never");
		ADayAgo();
		Do("load levelselector", "click like", "wait 1");
		Assert.Equal("liked", PlayerPrefs.GetString("OverlayLikeOurAppstatus"));
		// A day later, neither prompt opens again, since each keeps its own answer: never for
		// rate, liked for like.
		ADayAgo();
		Do("load levelselector");
		Assert.Null(Open<OverlayRateOurApp>());
		Assert.Null(Open<OverlayLikeOurApp>());
	}
}
