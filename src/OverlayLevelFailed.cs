/// <summary>
/// Shown when the player dies; it can also skip the level for an ad.
/// </summary>
public class OverlayLevelFailed : OverlayLevel {

	public void SkipLevel () {
		OverlaySkip overlaySkip = OverlayManager.script.GetOverlay<OverlaySkip>();
		overlaySkip.onLevelSkipped += PlayNext;
		OverlayManager.script.AddOverlay(overlaySkip, false);
	}
}
