// Stands in for Unity's renderers, Material, Sprite, ParticleSystem (counts only) and Screen.
namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;

		public Material() {}
		public Material(Material source) { color = source.color; }
	}

	public class Sprite : Object {}

	public class Renderer : Component {
		public int sortingOrder;
		public bool enabled = true;
		public Material sharedMaterial;
		private bool _ownMaterial;

		/// This renderer's own copy of sharedMaterial, made on first access.
		public Material material {
			get {
				if (!_ownMaterial) {
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					_ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public bool enableEmission = true;
		public float playbackSpeed = 1;
		/// Particles emitted through Emit, in all.
		public int emitted;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }
	}

	public static class Screen {
		public static int height => 1920;
	}
}
