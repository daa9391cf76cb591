// Stand-in for the Unity engine: meshes, renderers, materials, shaders, textures and gizmos. Plain
// holders, except Mesh bounds / normals / CombineMeshes, Renderer.material(s) copies and the PNG / JPG
// decoding and PNG encoding of Texture2D (StbImageSharp, StbImageWriteSharp).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
	public enum GraphicsDeviceType { OpenGL2 = 0, Direct3D9 = 1, Direct3D11 = 2, Null = 4, OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D12 = 18, Vulkan = 21 }
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];
		internal Object owner;
		public Bounds bounds;
		public int subMeshCount = 1;

		public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); RecalculateBounds(); } }

		internal override Object CopyAsset()
		{
			var copy = (Mesh)base.CopyAsset();
			copy.owner = null;
			return copy;
		}

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			var b = new Bounds(m_vertices[0], Vector3.zero);
			foreach (var v in m_vertices) b.Encapsulate(v);
			bounds = b;
		}

		public void RecalculateNormals()
		{
			var n = new Vector3[m_vertices.Length];
			for (int i = 0; i + 2 < m_triangles.Length; i += 3)
			{
				int a = m_triangles[i], b = m_triangles[i + 1], c = m_triangles[i + 2];
				var face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_normals = n;
		}

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
		{
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var uvs = new List<Vector2>();
			var tris = new List<int>();
			int count = 0;
			foreach (var ci in combine)
			{
				if (ci.mesh == null) continue;
				var m = ci.mesh;
				var matrix = ci.transform;
				var inv = matrix.inverse;
				int offset = verts.Count;
				for (int i = 0; i < m.m_vertices.Length; i++)
				{
					verts.Add(matrix.MultiplyPoint3x4(m.m_vertices[i]));
					var n = i < m.m_normals.Length ? m.m_normals[i] : Vector3.zero;
					norms.Add(new Vector3(inv.m00 * n.x + inv.m10 * n.y + inv.m20 * n.z, inv.m01 * n.x + inv.m11 * n.y + inv.m21 * n.z, inv.m02 * n.x + inv.m12 * n.y + inv.m22 * n.z).normalized);
					uvs.Add(i < m.m_uv.Length ? m.m_uv[i] : Vector2.zero);
				}
				foreach (var t in m.m_triangles) tris.Add(t + offset);
				count++;
			}
			m_vertices = verts.ToArray();
			m_normals = norms.ToArray();
			m_uv = uvs.ToArray();
			m_triangles = tris.ToArray();
			// subMeshCount becomes the number of meshes combined in this stub, but all triangles
			// stay in one list. Unlike Unity, there is no separate triangle set per submesh.
			subMeshCount = mergeSubMeshes ? 1 : count;
			RecalculateBounds();
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) sharedMesh = new Mesh { owner = this };
				else if (sharedMesh.owner != this)
				{
					sharedMesh = Instantiate(sharedMesh);
					sharedMesh.name += " Instance";
					sharedMesh.owner = this;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		Material[] m_materials = new Material[0];
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		public Material material
		{
			get { return m_materials.Length > 0 ? Own(0) : null; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { for (int i = 0; i < m_materials.Length; i++) Own(i); return (Material[])m_materials.Clone(); }
			set { m_materials = (Material[])value.Clone(); }
		}
		/// <summary>The renderer's own copy of its i-th material, made the first time it is asked for.</summary>
		Material Own(int i)
		{
			var m = m_materials[i];
			if (m == null || m.owner == this) return m;
			m = Instantiate(m);
			m.name += " (Instance)";
			m.owner = this;
			return m_materials[i] = m;
		}

		public Bounds bounds
		{
			get
			{
				var filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				var local = filter.sharedMesh.bounds;
				var m = transform.localToWorldMatrix;
				var b = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public void SetVertexCount(int count) { System.Array.Resize(ref m_positions, count); }
		public void SetPositions(Vector3[] positions) { for (int i = 0; i < positions.Length && i < m_positions.Length; i++) m_positions[i] = positions[i]; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			// Any name gives a shader in this stub, created and kept on first request, while Unity
			// returns null for a shader it cannot find.
			if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		HashSet<string> keywords = new HashSet<string>();
		internal Object owner;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material(Material source) { shader = source.shader; name = source.name; CopyProperties(source); }

		void CopyProperties(Material source)
		{
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			keywords = new HashSet<string>(source.keywords);
		}
		internal override Object CopyAsset()
		{
			var copy = (Material)base.CopyAsset();
			copy.CopyProperties(this);
			copy.owner = null;
			return copy;
		}

		public Color color { get { colors.TryGetValue("_Color", out var c); return c; } set { colors["_Color"] = value; } }
		public Texture mainTexture { get { textures.TryGetValue("_MainTex", out var t); return t; } set { textures["_MainTex"] = value; } }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT1 = 10 }

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class Texture2D : Texture
	{
		byte[] rgba;
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			// No pixel buffer is made in this stub, so until LoadImage succeeds EncodeToPNG writes
			// an empty image of this size. Unity allocates the texture's pixels on creation.
			this.width = width;
			this.height = height;
			format = textureFormat;
		}

		/// <summary>Decodes a PNG or JPG into the texture, which takes the picture's size; false when the bytes are no picture.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (System.Exception) { return false; }
			width = image.Width;
			height = image.Height;
			rgba = image.Data;
			format = image.SourceComp == StbImageSharp.ColorComponents.RedGreenBlue ? TextureFormat.RGB24 : TextureFormat.RGBA32;
			return true;
		}

		public byte[] EncodeToPNG()
		{
			var data = rgba ?? new byte[width * height * 4];
			using (var stream = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Does nothing in this stub, while Unity merges the static meshes under the root into
		/// batches.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
