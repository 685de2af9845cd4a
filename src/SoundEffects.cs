/*
 * Plays clips by name through an AudioSource that it adds in Awake; its object survives scene
 * loads.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {

	public static SoundEffects script;

	/// <summary>
	/// A clip's id is its name.
	/// </summary>
	[SerializeField] private AudioClip[] _clips;
	private AudioSource _source;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
		_source = gameObject.AddComponent<AudioSource>();
	}

	public void play (string id) {
		foreach ( AudioClip clip in _clips ) {
			// Every clip with that name plays, and an unknown name plays nothing.
			if ( clip.name == id ) {
				_source.PlayOneShot(clip);
			}
		}
	}
}
