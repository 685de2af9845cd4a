using UnityEngine;

/// <summary>
/// Minor controller for HUD layer, primarily
/// for setting up text skins interface referencing
/// </summary>
public class PrimaryHUDSection : MonoBehaviour {

    // Ref to shared canvas for components (should be proper instance to keep in pool)
    private Canvas _canvas;

    /// <summary>
    /// SetSorting relies on this cached Canvas on the same object, so it must run after Awake.
    /// </summary>
    void Awake() {
        // Ref component
        _canvas = GetComponent<Canvas>();
    }

    /// <summary>
    /// External list adder handler
    /// </summary>
    public void SetSorting(int startIndex) {
        // Pick index offset
        _canvas.sortingOrder = startIndex;
    }
}
