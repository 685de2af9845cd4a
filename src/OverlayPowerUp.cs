using UnityEngine;
using ElsaRex.Ads;

public class OverlayPowerUp : OverlayBox {

    [Range(1,10)]
	static int _interval = 5;

	public override void Awake()
    {
		base.Awake();        
	}

	/// <summary>
	/// True only once tries exceed _interval - 1. With 5, try 4 starts caching the rewarded ad and
	/// returns false; try 5 returns true, and the player then restarts its count of tries.
	/// </summary>
	public static bool ShouldShow(){
		int tries = CharacterBehaviour.GetTries();
		Debug.Log("tries : "+ tries);
		Debug.Log("_interval : "+ _interval);
		if(tries == (_interval -1)){
			Ads.GetSystem().cacheRewarded();
		}
		if(tries <= (_interval -1)){
			return false;
		}else{
			return true;
		}
	}

    /// <summary>
    /// Ads keeps one static AdSystem, so handlers must be removed or it would call into a destroyed
    /// overlay.
    /// </summary>
    public override void OnDestroy()
    {
        removeAdListeners();

        base.OnDestroy();
    }

    public void Use()
    {
        // Skipped and failed both close without a reward; only a completed ad grants the power-up.
        // A second tap subscribes nothing twice, as OnDestroy removes one of each.
        removeAdListeners();
        Ads.GetSystem().onCompleted += onAdComplete;
        Ads.GetSystem().onSkipped += onAdFailed;
        Ads.GetSystem().onFailed += onAdFailed;

        Ads.GetSystem().showRewarded();
    }     

    public void DontUse()
    {
        base.close();
    }

    private void onAdComplete(AdSystem.Type adType, AdSystem.Response result)
    {
        // The immortal power-up is granted only on a completed ad.
        PowerUpsManager.script.activatePowerUp(PowerUpsManager.script.immortal);
        close();
    }

    private void onAdFailed(AdSystem.Type adType, AdSystem.Response result)
    {
        DontUse();
    }

    private void removeAdListeners()
    {
        Ads.GetSystem().onCompleted -= onAdComplete;
        Ads.GetSystem().onSkipped -= onAdFailed;
        Ads.GetSystem().onFailed -= onAdFailed;
    }
}
