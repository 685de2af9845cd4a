using UnityEngine;
using Xunit;

public class SettingsTests : Play {
	[Fact]
	public void SettingsOpensFromTheHudAndItsSliderSetsTheVolume () {
		Do("click hud-settings", "slide volume 0.4");
		Assert.NotNull(Open<OverlaySettings>());
		Assert.Equal(0.4f, AudioListener.volume, 3);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("main_volume"), 3);
	}
}
