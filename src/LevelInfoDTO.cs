/*
 * A serializable data row that names a level's scene, its id and whether it is free.
 */
using System;

[Serializable]
public class LevelInfoDTO : PersistentDataEntry {

	public string sceneName;
	public string id;
	public bool isFree;
}
