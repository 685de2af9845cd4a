using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes overlays from their prefabs and stacks the open ones by sorting order.
/// </summary>
public class OverlayManager : MonoBehaviour {

	public static OverlayManager script;

	[SerializeField] private Overlay[] _overlays;
	private List<Overlay> _open = new List<Overlay>();

	public void Awake () {
		script = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// A live copy of the prefab of exactly type T, not opened yet.
	/// </summary>
	public T GetOverlay<T> () where T : Overlay {
		foreach ( Overlay prefab in _overlays ) {
			if ( prefab.GetType() == typeof(T) ) {
				return Instantiate(prefab) as T;
			}
		}
		return null;
	}

	public void AddOverlay (Overlay overlay, bool closeOthers = true) {
		// Overlays destroyed by a scene load are dropped here
		_open.RemoveAll(o => o == null);
		if ( closeOthers ) {
			foreach ( Overlay other in _open.ToArray() ) {
				if ( other.isOpen() ) {
					other.close();
				}
			}
		}
		overlay.SetSorting(GetSortingOrderForTop());
		_open.Add(overlay);
		overlay.onClosed += onOverlayClosed;
		overlay.open();
	}

	private void onOverlayClosed (UIComponent overlay) {
		_open.Remove(overlay as Overlay);
	}

	/// <summary>
	/// A start order 10 above the highest open overlay's canvas (10 when none is open).
	/// </summary>
	public int GetSortingOrderForTop () {
		int top = 10;
		foreach ( Overlay overlay in _open ) {
			if ( overlay != null ) {
				top = Mathf.Max(top, overlay.GetComponentInChildren<Canvas>().sortingOrder + 10);
			}
		}
		return top;
	}
}
