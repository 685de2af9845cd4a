/*
 * Writes tintColor to the material every frame, so inspector changes show at once.
 */
using UnityEngine;

[RequireComponent (typeof(MeshRenderer))]
public class MeshMaterialColor : MonoBehaviour {

	private Renderer _renderer;
	public Color tintColor;

	public void Awake () {
		_renderer = GetComponent<Renderer>();
		// Reading material gives this renderer its own material instance, so renderers sharing the
		// original are not tinted.
		_renderer.material.color = tintColor;
	}

	public void Update () {
		_renderer.material.color = tintColor;
	}
}
