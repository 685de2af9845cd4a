using System.Collections.Generic;
using UnityEngine;

public class LevelInfoCollection : ScriptableObject {

	public List<LevelInfoDTO> list = new List<LevelInfoDTO>();

	/// <summary>
	/// The first entry with that scene and id, or null.
	/// </summary>
	public LevelInfoDTO getItemById (string sceneName, string id) {
		return list.Find(item => item.sceneName == sceneName && item.id == id);
	}
}
