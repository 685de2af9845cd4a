using UnityEngine;

/// <summary>
/// Sorting order of the Renderer or Canvas on this object.
/// </summary>
public class LayerSortingOrder : MonoBehaviour {

	public int sortingOrder;

	/// <summary>
	/// sortingOrder as it was at Awake: the offset kept from an overlay's start order.
	/// </summary>
	public int startupSortingOrder { get; private set; }

	public void Awake () {
		startupSortingOrder = sortingOrder;
	}

	public void setSortingOrder (int order) {
		sortingOrder = order;
		Renderer layerRenderer = GetComponent<Renderer>();
		if ( layerRenderer != null ) {
			layerRenderer.sortingOrder = order;
		} else {
			GetComponent<Canvas>().sortingOrder = order;
		}
	}
}
