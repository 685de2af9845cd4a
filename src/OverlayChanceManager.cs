/*
 * At Start this may queue extra overlays. When stamina is under 20%, a 10% roll can offer the
 * lightning-for-ad overlay at most once every 10 hours. After that it queues the rate prompt if
 * allowed, or else the like prompt.
 */
using UnityEngine;
using System;

public class OverlayChanceManager : MonoBehaviour {

	public void Start () {
		if ( StaminaManager.script.IsUnderPercent(0.2f) ) {
			qualifiesForStaminaRefillChance();
		}
		if ( OverlayRateOurApp.canRate() ) {
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayRateOurApp>(), false);
		} else if ( OverlayLikeOurApp.canLike() ) {
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayLikeOurApp>(), false);
		}
	}

	private void qualifiesForStaminaRefillChance () {
		if ( UnityEngine.Random.value > 0.1f ) {
			return;
		}
		float delay = 10*60*60 + 0; //10 hours
		// The first read of this timer starts it and returns 0, so the first offer can come no
		// earlier than 10 hours later.
		if ( PersitantTimers.getPassedSeconds("OverlayChangeLightningsForAd") > delay) {			
			// The timer is reset only when the overlay is shown, so the 10 hours count from the
			// last offer.
			PersitantTimers.resetCounter("OverlayChangeLightningsForAd");
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayChangeLightningsForAd>(), false);
		}
	}
}
