/*
 * Tests that drive levels through text commands and then check quest results, energy, tries,
 * unlocked levels, overlays and power-ups. Each test builds on Play's constructor, which restarts
 * the world, puts the fake ad network online and makes its ads end as watched, so PlayerPrefs
 * energy reads as 5 unless a test spends it. Do runs commands strictly in order, and each "wait"
 * advances the world's time before the next command runs. Shown and Unlocked read the large quest
 * visuals and the unlocked level count that several tests compare against.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play {
	/// <summary>
	/// Gathers every host object that has an ObjectiveVisualLarge and skips the rest, keeping
	/// Host.Objects order, because tests index the result by position.
	/// </summary>
	static ObjectiveVisualLarge[] Shown () {
		return Host.Objects().Select(g => g.GetComponent<ObjectiveVisualLarge>()).Where(v => v != null).ToArray();
	}

	static int Unlocked () { return ProgressManager.script.levelProgress.numOfUnlockedLevels(); }

	[Fact]
	public void FinishShowsEachQuestInTurnNewOrRepeatThenTheCompleteOverlay () {
		// Pre-clearing quest-a makes its completion a repeat, while quest-b stays a first clear.
		ProgressManager.script.objectiveProgress.setCleared("level1", "quest-a");
		Do("load level1", "send quest-a Complete", "send quest-b Complete", "send player Finish", "wait 2.5");
		// At 2.5 s only the first quest's visual exists, so Assert.Single fails if the second has
		// already appeared.
		ObjectiveVisualLarge first = Assert.Single(Shown());
		Assert.Equal(ObjectiveCompleteState.RepeatlyCompleted, first.objectiveCompleteState);
		Assert.Equal("Reach the gate", first.text.text);
		Do("wait 1");
		// One more second adds the second visual, and index 1 relies on Shown keeping creation
		// order.
		ObjectiveVisualLarge second = Shown()[1];
		Assert.Equal(ObjectiveCompleteState.NewlyCompleted, second.objectiveCompleteState);
		Assert.Equal("Catch the orb", second.text.text);
		Assert.Equal(2, second.animationNumber);
		Assert.True(second.indicator.GetComponent<Animation>().isPlaying);
		// The complete overlay stays shut while quest visuals play, and clicking skip-quest opens
		// it.
		Assert.Null(Open<OverlayLevelComplete>());
		Do("click skip-quest");
		Assert.NotNull(Open<OverlayLevelComplete>());
		Assert.Equal("1", Host.Find("level-number").GetComponent<Text>().text);
		Assert.Equal("[x] Reach the gate\n[x] Catch the orb\n", Host.Find("level-quests-text").GetComponent<Text>().text);
		// Finishing level1 raises the unlocked count from 1 to 2.
		Assert.Equal(2, Unlocked());
	}

	[Fact]
	public void FinishWithNoQuestOpensTheOverlayAfterHalfASecondWithAllRemaining () {
		Do("load level1", "send player Finish");
		// The overlay is not open at the moment of finishing, only after the 0.5 s wait.
		Assert.Null(Open<OverlayLevelComplete>());
		Do("wait 0.5");
		Assert.NotNull(Open<OverlayLevelComplete>());
		Assert.Equal("[ ] Reach the gate\n[ ] Catch the orb\n", Host.Find("level-quests-text").GetComponent<Text>().text);
		Assert.Equal(0, ProgressManager.script.objectiveProgress.numOfClearedObjectives());
	}

	[Fact]
	public void RetrySpendsOneEnergyOnceAndReloadsAndNextGoesToTheSelector () {
		// Retry is clicked twice, yet energy falls only from the default 5 to 4 and the try count
		// reaches 2.
		Do("load level1", "send player Die", "click retry", "click retry", "wait 1");
		Assert.Equal(4, Energy());
		Assert.Equal(2, CharacterBehaviour.GetTries());
		Do("send player Die", "click next");
		Assert.Equal("levelselector", Application.loadedLevelName);
	}

	[Fact]
	public void FreeLevelRetriesFreeAndWithoutEnergyTheEnergyAdRetries () {
		Do("load level2", "send player Die");
		// level2 is free, so its retry button shows the free-circle sprite and retrying leaves
		// energy at 5.
		Assert.Equal("free-circle", Host.Find("retry").GetComponent<Image>().sprite.name);
		Do("click retry", "wait 0.3");
		Assert.Equal(5, Energy());
		Assert.Equal(2, CharacterBehaviour.GetTries());
		// Spending all 5 energy makes the next paid retry open the energy overlay instead of
		// reloading.
		StaminaManager.script.useStamina(Vector3.zero, 5);
		Do("load level1", "send player Die", "click retry");
		Assert.NotNull(Open<OverlayEnergy>());
		Do("wait 1", "click energy-ad", "wait 6");
		Assert.Null(Open<OverlayEnergy>());
		Assert.Equal(1, Energy());
		Assert.Equal(2, CharacterBehaviour.GetTries());
	}

	[Fact]
	public void SkipAdUnlocksTheNextLevelAndGoesOn () {
		Do("load level1", "send player Die", "click level-skip", "wait 1", "click skip-ad", "wait 5");
		Assert.Equal(2, Unlocked());
		Assert.Equal("levelselector", Application.loadedLevelName);
	}

	[Fact]
	public void SkippedSkipAdOpensTheSkippedAlertAndUnlocksNothingTillOneIsWatched () {
		// With Viewer set to Closed, the skip ad ends unwatched. The constructor sets it back to
		// Watched for each test.
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Closed;
		Do("load level1", "send player Die", "click level-skip", "wait 1", "click skip-ad", "wait 5");
		Assert.Equal("SKIPPED", Open<OverlayAlert>().title.text);
		Assert.Equal(1, Unlocked());
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Watched;
		Do("click skip-ad", "wait 5");
		Assert.Equal(2, Unlocked());
	}

	[Fact]
	public void EveryFifthTryOffersThePowerUpWhoseAdStopsDeath () {
		// Four loads bring no offer. The fifth load brings one, which is why powerup-dont is
		// clicked next. After four more loads there is still none, and the tenth load offers it
		// again.
		Do("load level1", "load level1", "load level1", "load level1", "wait 1");
		Assert.Null(Open<OverlayPowerUp>());
		Do("load level1", "click powerup-dont", "load level1", "load level1", "load level1", "load level1", "wait 1");
		Assert.Null(Open<OverlayPowerUp>());
		Do("load level1", "click powerup-use", "wait 3.5");
		Assert.Null(Open<OverlayPowerUp>());
		// While immortal is active, dying opens no failed overlay.
		Do("send player Die");
		Assert.Null(Open<OverlayLevelFailed>());
	}

	[Fact]
	public void PowerUpClosesWithoutEffectOnASkippedAd () {
		Fyber.AdNetwork.Viewer = Fyber.AdEnd.Closed;
		Do("load level1", "load level1", "load level1", "load level1", "wait 1", "load level1", "click powerup-use", "wait 4");
		Assert.Null(Open<OverlayPowerUp>());
		Do("send player Die");
		Assert.NotNull(Open<OverlayLevelFailed>());
		Assert.False(PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.immortal));
	}

	[Fact]
	public void PowerUpsRunTheirDurationWithoutRestartAndAllStopOnALoad () {
		PowerUpsManager p = PowerUpsManager.script;
		p.activatePowerUp(p.immortal);
		p.activatePowerUp(p.coinsx2);
		Do("wait 20");
		// The second activation at 20 s does not restart immortal. It is off at 30.1 s, while
		// coinsx2, started alongside it, still runs.
		p.activatePowerUp(p.immortal);
		Assert.Equal(2f, p.getCoinsMultiplier());
		Do("wait 10.1");
		Assert.False(p.isPowerUpActive(p.immortal));
		Assert.True(p.isPowerUpActive(p.coinsx2));
		// Loading a level stops every power-up, so the coin multiplier drops from 2 back to 1.
		Do("load level2");
		Assert.Equal(1f, p.getCoinsMultiplier());
	}

	[Fact]
	public void QuestsHudListsUnclearedQuestsOnceElseAllCleared () {
		ProgressManager.script.objectiveProgress.setCleared("level1", "quest-a");
		Do("load level1");
		ObjectivesHUD hud = Host.Find("quests-hud").GetComponent<ObjectivesHUD>();
		// Only quest-b gets a row, because quest-a was cleared beforehand.
		hud.CreateObjectives();
		Do("send quest-b Complete");
		InGameObjective row = Assert.Single(hud.GetComponentsInChildren<InGameObjective>());
		Assert.Equal("quest-image", row.image.sprite.name);
		Assert.Equal(0.3f, row.image.color.a, 3);
		ProgressManager.script.objectiveProgress.setCleared("level1", "quest-b");
		Do("load level1");
		// With both quests cleared, the panel holds no rows and the title reports that all quests
		// are cleared.
		Assert.Empty(Host.Find("ObjectivesPanel").GetComponentsInChildren<InGameObjective>());
		Assert.Equal("ALL QUESTS CLEARED", Host.Find("quests-title").GetComponent<Text>().text);
	}

	[Fact]
	public void ObjectiveCollectionFindsItemsAddedAfterALookupAndSplitsByScene () {
		ObjectiveCollection c = ScriptableObject.CreateInstance<ObjectiveCollection>();
		c.addDTO(new ObjectiveDTO { sceneName = "level1", id = "a" });
		// The level2 lookup misses first. An item added after that miss is then found, and the
		// same id in level1 stays separate.
		Assert.Null(c.getItemById("level2", "a"));
		ObjectiveDTO b = new ObjectiveDTO { sceneName = "level2", id = "a" };
		c.addDTO(b);
		Assert.Same(b, c.getItemById("level2", "a"));
		Assert.Equal(new[] { b }, c.getCollectionBySceneName("level2").list);
	}

	[Fact]
	public void HudFollowsTheScreenRestartSpendsEnergyAndBackLeaves () {
		// Before any level loads, the HUD shows quests and no back button. Inside a level,
		// settings is hidden and restart costs one energy like a retry.
		Assert.NotNull(Host.Find("hud-quests"));
		Assert.Null(Host.Find("hud-back"));
		Do("load level1", "click hud-restart");
		Assert.Null(Host.Find("hud-settings"));
		Assert.Equal(4, Energy());
		Assert.Equal(2, CharacterBehaviour.GetTries());
		Do("click hud-back");
		Assert.Equal("levelselector", Application.loadedLevelName);
		Assert.NotNull(Host.Find("hud-settings"));
	}
}
