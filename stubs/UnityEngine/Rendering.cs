// Stand-in for Unity's rendering types: Renderer, MeshRenderer, Material, Shader, Light and RenderSettings; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];

		public Material[] sharedMaterials
		{
			get
			{
				return (Material[])m_materials.Clone();
			}
			set
			{
				m_materials = (Material[])value.Clone();
			}
		}

		public Material material
		{
			get
			{
				return Own(0);
			}
			set
			{
				sharedMaterial = value;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				if (m_materials.Length > 0)
					return m_materials[0];
				return null;
			}
			set
			{
				if (m_materials.Length == 0)
					m_materials = new Material[1];
				m_materials[0] = value;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_materials.Length; i++)
					Own(i);
				return sharedMaterials;
			}
			set
			{
				sharedMaterials = value;
			}
		}

		Material Own(int index)
		{
			Material m = index < m_materials.Length ? m_materials[index] : null;
			if (m && m.m_owner != this)
			{
				m = new Material(m);
				m.m_owner = this;
				m.name += " (Instance)";
				m_materials[index] = m;
			}
			return m;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		internal Renderer m_owner;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			renderQueue = source.renderQueue;
		}

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader carrying that name in this stub, unlike Unity, where
		/// Shader.Find returns null when no shader of that name is found.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor, fogColor;
		public static float fogDensity;

		static RenderSettings()
		{
			Reset();
		}

		internal static void Reset()
		{
			ambientSkyColor = Color.black;
			ambientEquatorColor = Color.black;
			ambientGroundColor = Color.black;
			fogColor = Color.black;
			fogDensity = 0.01f;
		}
	}
}
