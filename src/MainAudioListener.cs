/*
 * Awake applies the saved volume to the global AudioListener, and every change is saved. A
 * separate flag tells a stored 0 apart from a value that was never set, so the first run gets full
 * volume 1.
 */
using UnityEngine;

public class MainAudioListener : MonoBehaviour {

	public static MainAudioListener script;

	public void Awake () {
		script = this;
		SetVolume(GetVolume());
	}

	public void SetVolume (float value) {
		AudioListener.volume = value;
		PlayerPrefs.SetFloat("main_volume", value);
		PlayerPrefs.SetInt("main_volume_was_set", 1);
	}

	public float GetVolume () {
		return PlayerPrefs.GetInt("main_volume_was_set") == 1 ? PlayerPrefs.GetFloat("main_volume") : 1;
	}
}
