// Stand-in for Unity's Renderer, Material, Shader, Collider, Animation and Camera: the state the scripts switch,
// with no rendering.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public bool enabled = true;

		// As in Unity, the first read gives this renderer its own copies of the shared materials.
		public Material[] materials
		{
			get
			{
				if (!instanced) shared = shared.Select(m => new Material(m)).ToArray();
				instanced = true;
				return shared;
			}
		}

		public Material[] sharedMaterials
		{
			get { return shared; }
			set { shared = value; instanced = false; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>Host member: the names of the clips this Animation holds.</summary>
		public string[] clips = new string[0];
		/// <summary>The clip played last.</summary>
		public string playing { get; private set; }

		public bool Play(string animation)
		{
			if (!clips.Contains(animation))
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x * 2 - 1) * halfWidth, (position.y * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
