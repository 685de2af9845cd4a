using UnityEngine;

/// <summary>
/// The player's energy, kept in PlayerPrefs; full on first launch. The positions passed in are
/// the origin of the energy effect.
/// </summary>
public class StaminaManager : MonoBehaviour {

	public static StaminaManager script;

	[SerializeField] private int max = 5;

	private const string SAVE_KEY = "stamina";

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	private int stamina {
		get { return PlayerPrefs.GetInt(SAVE_KEY, max); }
		set {
			PlayerPrefs.SetInt(SAVE_KEY, value);
			Debug.Log("Energy " + value);
		}
	}

	private bool isUnlimited () {
		return ShopManager.script.system.owns("eternal_energy");
	}

	public bool HasStamina () {
		return isUnlimited() || stamina > 0;
	}

	public bool IsFull () {
		return stamina >= max;
	}

	public bool IsUnderPercent (float percent) {
		return stamina < percent * max;
	}

	/// <summary>
	/// False, spending nothing, when there is not enough; true without spending while unlimited.
	/// </summary>
	public bool useStamina (Vector3 from, int amount = 1) {
		if ( isUnlimited() ) {
			return true;
		}
		if ( stamina < amount ) {
			return false;
		}
		stamina -= amount;
		return true;
	}

	public void giveStamina (Vector3 from, int amount, bool overMax) {
		stamina = overMax ? stamina + amount : Mathf.Max(stamina, Mathf.Min(stamina + amount, max));
	}

	public void refillStamina (Vector3 from) {
		stamina = Mathf.Max(stamina, max);
	}
}
