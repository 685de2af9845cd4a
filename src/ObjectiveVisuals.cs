/*
 * A singleton that survives scene loads and maps objective ids to a small sprite and a large
 * indicator, as set in the inspector. getFromId scans the array and returns the first entry whose
 * id matches.
 */
using System;
using UnityEngine;

public class ObjectiveVisuals : MonoBehaviour {

	[Serializable]
	public struct ObjectiveVisual {
		public string id;
		public Sprite smallImage;
		public ObjectiveLargeIndicator largeIndicator;
	}

	[SerializeField] private ObjectiveVisual[] _objectiveImages;
	
	public static ObjectiveVisuals script;

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	public ObjectiveVisual getFromId (string id) {
		foreach ( var item in _objectiveImages ) {
			if ( item.id == id ) {
				return item;
			}
		}
		Debug.LogError("No objective visual found for " + id);
		// An unknown id logs an error and returns a default struct, so id is null and so are both
		// the sprite and the indicator.
		return new ObjectiveVisual();
	}
}
