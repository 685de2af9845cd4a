/*
 * An alert offering a stamina refill in exchange for watching a rewarded ad. Clicking the ad
 * button subscribes to the ad system's events once and shows the ad. Completion refills stamina
 * and closes the alert; a skip or failure just closes it.
 */
using UnityEngine;
using ElsaRex.Ads;

public class OverlayChangeLightningsForAd : OverlayAlert {

	[SerializeField] private UnityEngine.UI.Button _adButton;

	/// <summary>
	/// Stops repeated clicks from adding the handlers, and showing the ad, more than once.
	/// </summary>
	private bool _adClicked;

	public override void Awake () {
		base.Awake();	
		_adButton.onClick.AddListener(onAdClick);
		Ads.GetSystem().cacheRewarded();
	}

	public override void OnDestroy () {
		base.OnDestroy();
		// Handlers on the shared ad system are removed here so it no longer calls this destroyed
		// overlay.
		Ads.GetSystem().onCompleted -= onAdComplete;
		Ads.GetSystem().onSkipped -= onAdFailed;
		Ads.GetSystem().onFailed -= onAdFailed;
		_adButton.onClick.RemoveAllListeners();
	}

	private void onAdClick () {
		if ( _adClicked ) {
			return;
		}
		Ads.GetSystem().cacheRewarded();
		_adClicked = true;
		Ads.GetSystem().onCompleted += onAdComplete;
		Ads.GetSystem().onSkipped += onAdFailed;
		Ads.GetSystem().onFailed += onAdFailed;
		Ads.GetSystem().showRewarded(true);
	}

	private void onAdComplete (AdSystem.Type adType, AdSystem.Response result) {
		StaminaManager.script.refillStamina(Vector2.zero);
		close();
	}

	private void onAdFailed (AdSystem.Type adType, AdSystem.Response result) {
		Debug.Log("OverlayEnergy:: Add failed or skipped. Not available or network problems. Result = " + result);
		close();
	}
}
