/*
 * Tests that open overlays from the HUD and check what they show and do. They cover the volume
 * slider and its saved preference, the hold-to-confirm reset, stacking order and closing by
 * dismissal, alert text replacement, the quests count and the coin shop header.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlayTests : Play {
	[Fact]
	public void SettingsOpensFromTheHudAndItsSliderSetsTheVolume () {
		// The volume starts at 1. The slider sets both the listener volume and the main_volume
		// preference, and reopening settings shows the saved value on the slider.
		Assert.Equal(1f, AudioListener.volume);
		Do("click hud-settings", "slide volume 0.4");
		Assert.NotNull(Open<OverlaySettings>());
		Assert.Equal(0.4f, AudioListener.volume, 3);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("main_volume"), 3);
		Do("click hud-coins", "wait 1", "click hud-settings");
		Assert.Equal(0.4f, Host.Find("volume").GetComponent<Slider>().value, 3);
	}

	[Fact]
	public void ResetHeldFiveSecondsResetsProgressAndTwoSecondsDoesNot () {
		// Seeding 3 unlocked levels makes the reset's drop to 1 visible.
		PlayerPrefs.SetInt("unlocked_levels", 3);
		Do("click hud-settings", "click reset-progress", "wait 1");
		OverlayHoldConfirm hold = Open<OverlayHoldConfirm>();
		Assert.Equal("RESET PROGRESS", hold.title.text);
		Assert.Equal("RESET", hold.button.GetComponentInChildren<Text>().text);
		// A 2-second hold changes nothing, while a 5-second hold resets progress and closes the
		// confirm.
		Do("hold hold 2");
		Assert.Equal(3, ProgressManager.script.levelProgress.numOfUnlockedLevels());
		Do("hold hold 5");
		Assert.Equal(1, ProgressManager.script.levelProgress.numOfUnlockedLevels());
		Assert.Null(Open<OverlayHoldConfirm>());
	}

	[Fact]
	public void AStackedAlertSortsAboveAndADismissClickClosesAndDestroysIt () {
		Do("click hud-settings", "click reset-progress");
		OverlayHoldConfirm top = Open<OverlayHoldConfirm>();
		int below = Open<OverlaySettings>().GetComponent<Canvas>().sortingOrder;
		// The newer overlay sorts above settings and above the top canvas.
		Assert.True(top.GetComponent<Canvas>().sortingOrder > below);
		Assert.True(UIBasicStats.script.topCanvas.GetComponent<Canvas>().sortingOrder < top.GetComponent<Canvas>().sortingOrder);
		Do("wait 1");
		Assert.Equal(1f, Host.Find("OverlaySettings-dim").GetComponent<Image>().color.a);
		int dismissed = 0, closed = 0;
		top.onDismiss += () => dismissed++;
		top.onClosed += o => closed++;
		// Clicking the dim fires onDismiss at once. onClosed and destruction follow only after a
		// further 0.2 s, and the next top order is then 10 above settings.
		Do("click OverlayHoldConfirm-dim", "wait 0.5");
		Assert.True(top != null && !top.isOpen() && dismissed == 1 && closed == 0);
		Do("wait 0.2");
		Assert.True(top == null && closed == 1);
		Assert.Equal(below + 10, OverlayManager.script.GetSortingOrderForTop());
		Do("click hud-coins");
		Assert.Null(Open<OverlaySettings>());
	}

	[Fact]
	public void AlertTextsComeFromTheAuthoredTextAndAddedButtons () {
		// Only the "ad" replacement shows up in the authored content. The title replacement turns
		// "ON" into "IN", and SetContent upper-cases "oh no".
		OverlayAlert alert = OverlayManager.script.GetOverlay<OverlayChangeLightningsForAd>();
		alert.replaceContentPlaceHolder("energy", "X");
		alert.replaceContentPlaceHolder("ad", "Y");
		Assert.Equal("Watch an Y to refill your energy", alert.content.text);
		alert.replaceTitlePlaceHolder("ON", "IN");
		Assert.Equal("LOW IN ENERGY", alert.title.text);
		alert.SetContent("oh no", "c");
		Assert.Equal("OH NO", alert.title.text);
		Assert.Equal("OK", alert.AddButton("OK").GetComponentInChildren<Text>().text);
		Assert.Single(alert.buttons);
	}

	[Fact]
	public void QuestsOpenFromTheHudWithTheClearedCount () {
		// The cleared_objectives preference holds one "|scene_id" entry, which counts as 1 quest.
		PlayerPrefs.SetString("cleared_objectives", "|level1_quest-a");
		Do("click hud-quests");
		OverlayObjective quests = Open<OverlayObjective>();
		Assert.Equal("QUESTS", quests.title.text);
		Assert.StartsWith("You have cleared 1 quest,", quests.content.text);
	}

	[Fact]
	public void CoinShopOpensFromTheHudAndShowsTheNeededCoins () {
		Do("click hud-coins");
		OverlayCoinIAP shop = Open<OverlayCoinIAP>();
		// The content box starts more than 100 units up and slides to zero within 1 s.
		// setNeededCoins(30) swaps the plain header for the needed-coins one.
		Assert.True(shop.contentBox.rectTransform.anchoredPosition.y > 100);
		Do("wait 1");
		Assert.Equal(Vector2.zero, shop.contentBox.rectTransform.anchoredPosition);
		shop.setNeededCoins(30);
		Assert.NotNull(Host.Find("coins-needed-header"));
		Assert.Null(Host.Find("coins-header"));
		Assert.Equal("You need 30 coins", Host.Find("coins-title").GetComponent<Text>().text);
	}
}
