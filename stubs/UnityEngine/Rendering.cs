// Stand-in for the Unity engine: renderers, lights, particles, sprites and text assets keep their
// values and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>The renderer's own material.</summary>
		public Material material = new Material();
	}

	/// <summary>A material keeps its colour.</summary>
	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	/// <summary>The legacy particle emitter: emit switches emission on and off.</summary>
	public sealed class EllipsoidParticleEmitter : Component
	{
		public bool emit = true;
	}

	public sealed class Sprite : Object { }

	public sealed class TextAsset : Object
	{
		public string text = "";
	}

}
