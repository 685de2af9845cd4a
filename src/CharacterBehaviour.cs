using UnityEngine;

/// <summary>
/// The player. Physics and input call Die and Finish.
/// </summary>
public class CharacterBehaviour : MonoBehaviour {

	private static int _tries;
	private static string _lastLevel;

	[SerializeField] private ObjectivesScreen _objectivesScreenPrefab;

	/// <summary>
	/// Tries at the current level, this one included; restarts when the power-up is offered.
	/// </summary>
	public static int GetTries () {
		return _tries;
	}

	public void Start () {
		_tries = Application.loadedLevelName == _lastLevel ? _tries + 1 : 1;
		_lastLevel = Application.loadedLevelName;
		if ( OverlayPowerUp.ShouldShow() ) {
			_tries = 0;
			OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayPowerUp>());
		}
	}

	public void Die () {
		if ( PowerUpsManager.script.isPowerUpActive(PowerUpsManager.script.immortal) ) {
			return;
		}
		OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayLevelFailed>());
	}

	public void Finish () {
		ProgressManager.script.levelProgress.unlockLevel(Levels.script.getIdForLevel(Application.loadedLevelName) + 1);
		ObjectivesScreen screen = Instantiate(_objectivesScreenPrefab);
		screen.onObjectivesShown = () => OverlayManager.script.AddOverlay(OverlayManager.script.GetOverlay<OverlayLevelComplete>());
		screen.ShowCompletedObjectives();
	}
}
