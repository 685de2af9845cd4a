using System.Collections;
using UnityEngine;

/// <summary>
/// Gives back one energy per period of real time passed, up to the maximum.
/// </summary>
public class Retention : MonoBehaviour {

	public static Retention script;

	public delegate void RetentionEvent ();
	public event RetentionEvent onRetentionLightnings;

	[SerializeField] private int period = 600;

	private const string TIMER = "retention_time";

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Start () {
		StartCoroutine(CheckEvery(5));
	}

	private IEnumerator CheckEvery (float seconds) {
		while ( true ) {
			Check();
			yield return new WaitForSeconds(seconds);
		}
	}

	private void Check () {
		// Time spent full earns nothing: the counter restarts
		if ( StaminaManager.script.IsFull() ) {
			PersitantTimers.resetCounter(TIMER);
			return;
		}
		int periods = PersitantTimers.getPassedSeconds(TIMER) / period;
		if ( periods > 0 ) {
			StaminaManager.script.giveStamina(Vector3.zero, periods, false);
			PersitantTimers.resetCounter(TIMER);
			if ( onRetentionLightnings != null ) {
				onRetentionLightnings();
			}
		}
	}
}
