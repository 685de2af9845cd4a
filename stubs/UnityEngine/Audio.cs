// Stands in for Unity's audio: AudioListener.volume, AudioClip, AudioSource (a played clip is logged).
namespace UnityEngine {
	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound " + clip.name); }
	}
}
