/*
 * A ScriptableObject holding objective DTOs in a list. Lookups go through a dictionary that is
 * built lazily and keyed by scene name and id joined with an underscore. getCollectionBySceneName
 * copies one scene's DTOs into a new collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveCollection : ScriptableObject {

	private Dictionary<string, ObjectiveDTO> _idToItem;
	
	public List<ObjectiveDTO> list = new List<ObjectiveDTO>();

	public void addDTO (ObjectiveDTO dto) { 
		list.Add(dto);
		_idToItem = null;
	}

	/// <summary>
	/// The map is built on the first call and again after addDTO adds a DTO.
	/// </summary>
	public ObjectiveDTO getItemById (string sceneName, string id) {
		if ( _idToItem == null ) {
			createIdToItem();
		}

		// For example, scene "level1" and id "a" give the key "level1_a". A missing key returns
		// null instead of throwing.
		string lookupString = sceneName + "_" + id;
		if ( !_idToItem.ContainsKey(lookupString) ) {
			return null;
		}
		return _idToItem[lookupString];
	}
	public ObjectiveCollection getCollectionBySceneName (string sceneName) {
		// The new collection is a separate instance, but it holds the same DTO objects, not
		// copies.
		ObjectiveCollection collection = ScriptableObject.CreateInstance("ObjectiveCollection") as ObjectiveCollection;
		int length = list.Count;
		ObjectiveDTO item;
		for ( int i = 0; i < length; i++ ) {
			item = list[i];
			if ( item.sceneName == sceneName ) {
				collection.addDTO(item);
			}
		}
		return collection;
	}

	private void createIdToItem () {
		_idToItem = new Dictionary<string, ObjectiveDTO>();
		int length = list.Count;
		ObjectiveDTO item;
		string lookupString;
		for ( int i = 0; i < length; i++ ) {
			item = list[i];
			lookupString = item.sceneName + "_" + item.id;
			// On duplicate keys the first DTO in list order wins, and later ones cannot be reached
			// by id.
			if ( _idToItem.ContainsKey(lookupString) ) {
				continue;
			}
			_idToItem.Add(lookupString, item);
		}
	}
}
