// Stands in for Unity's renderers, Material, Sprite, ParticleSystem (counts only) and Screen.
namespace UnityEngine {
	public class Material : Object {
		public Color color = Color.white;

		internal Material() {}
	}

	public class Sprite : Object {}

	public class Renderer : Component {
		public int sortingOrder;
		private Material _material;

		/// This renderer's own material, made on first access.
		public Material material => _material ?? (_material = new Material());
	}

	public class MeshRenderer : Renderer {}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public float playbackSpeed = 1;
		/// Particles emitted through Emit, in all.
		public int emitted;

		public void Play() {}
		public void Stop() {}
		public void Emit(int count) { emitted += count; }
	}

	public static class Screen {
		public static int height => 1920;
	}
}
