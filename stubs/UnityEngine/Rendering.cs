// Stand-in for the Unity engine: renders nothing and plays no sound.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Material(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material[] mats = new Material[0];
		// the array is never changed in place, so copies made by Instantiate may share it
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
		public Material material
		{
			get => mats.Length > 0 ? mats[0] : null;
			set { mats = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; mats[0] = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
	}

	public class Canvas : Behaviour { }

	// Plays in scaled time for `duration` (or forever when `loop`); particles are not simulated:
	// particleCount is 1 while it plays with emission on, else 0.
	public class ParticleSystem : Component
	{
		public bool enableEmission = true, loop = true;
		public float emissionRate = 10, duration = 5;
		bool played;
		float started;
		public void Play() { played = true; started = Time.time; }
		public bool isPlaying => played && (loop || Time.time - started < duration);
		public bool isStopped => !isPlaying;
		public int particleCount => isPlaying && enableEmission ? 1 : 0;
	}
}
