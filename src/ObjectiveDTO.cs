/*
 * Serializable objective data. sceneName and id together form its lookup key in
 * ObjectiveCollection.
 */
using System;

[Serializable]
public class ObjectiveDTO : PersistentDataEntry {

	public int coinReward;
	public int coinRewardOnRepeat;
	public string objectiveName;
	public string objectiveDescription;
	public string sceneName;
	public string id;
}
