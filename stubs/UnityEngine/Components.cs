// Stand-in for the Unity 4.6 engine's built-in components and assets (UnityEngine.dll), not the engine
// itself: no rendering, physics, sound or animation runs; they keep the state the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object { }
	public class Sprite : Object { }
	public class RuntimeAnimatorController : Object { }

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; }

		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		[SerializeField] Material m_Material;
		bool ownMaterial;

		/// <summary>The first read after it is set gives this renderer its own copy, as in Unity.</summary>
		public Material material {
			get {
				if (!ownMaterial && m_Material != null) {
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					ownMaterial = true;
				}
				return m_Material;
			}
			set {
				m_Material = value;
				ownMaterial = false;
			}
		}

		public Material sharedMaterial { get { return m_Material; } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
	}

	public class MeshFilter : Component {
		[SerializeField] Mesh m_Mesh;
		bool ownMesh;

		/// <summary>The first read gives this filter its own copy, as in Unity.</summary>
		public Mesh mesh {
			get {
				if (!ownMesh && m_Mesh != null) {
					m_Mesh = new Mesh { name = m_Mesh.name, vertices = (Vector3[])m_Mesh.vertices.Clone() };
					ownMesh = true;
				}
				return m_Mesh;
			}
			set {
				m_Mesh = value;
				ownMesh = true;
			}
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
	}

	public class AudioSource : Behaviour {
		bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>Prints what sounds: the audio source's object name.</summary>
		public void Play() {
			playing = true;
			Engine.Print("Sound: " + name);
		}

		public void Stop() {
			if (playing) Engine.Print("Sound stopped: " + name);
			playing = false;
		}
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }
	}
}
