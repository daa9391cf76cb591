/*
 * Reads a 3DS file as a tree of chunks, gathering objects and materials into one Leitura, then
 * builds a GameObject with one child mesh per object that has vertices. LeBlocos walks the chunks
 * recursively, with each call bounded by its parent chunk's end. Vertex, face, material and UV
 * chunks fill the most recently named object, and colour and texture chunks fill the most recently
 * named material.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads 3DS models into GameObjects, one child per object, with textures from TexturePath.
/// </summary>
public static class _3DSReader
{
	/// <summary>
	/// Prefixed directly to each texture file name, so it needs its own trailing separator.
	/// </summary>
	public static string TexturePath;

	class Objeto
	{
		public string nome, material;
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangulos;
	}

	class Leitura
	{
		public List<Objeto> objetos = new List<Objeto>();
		public Dictionary<string, Material> materiais = new Dictionary<string, Material>();
		public Material material;
	}

	// A file that is not a 3DS model throws; the vertices keep the file's coordinates, Z up turned into Y up.
	public static GameObject Import3DS(string caminho)
	{
		var l = new Leitura();
		using (var r = new BinaryReader(File.OpenRead(caminho)))
		{
			// 0x4D4D is the main chunk id; the position goes back so that LeBlocos reads that
			// chunk's header like any other.
			if (r.ReadUInt16() != 0x4D4D)
			{
				throw new InvalidDataException("Nao eh um 3ds: " + caminho);
			}
			r.BaseStream.Position = 0;
			LeBlocos(r, r.BaseStream.Length, 0, l);
		}
		var modelo = new GameObject(Path.GetFileNameWithoutExtension(caminho));
		foreach (Objeto o in l.objetos)
		{
			if (o.vertices == null)
			{
				continue;
			}
			var filho = new GameObject(o.nome, typeof(MeshFilter), typeof(MeshRenderer));
			filho.transform.SetParent(modelo.transform, false);
			var mesh = new Mesh { name = o.nome, vertices = o.vertices };
			// UVs are kept only when there is one per vertex, since a Mesh refuses a UV array of
			// another length.
			if (o.uv != null && o.uv.Length == o.vertices.Length)
			{
				mesh.uv = o.uv;
			}
			mesh.triangles = o.triangulos ?? new int[0];
			mesh.RecalculateNormals();
			filho.GetComponent<MeshFilter>().sharedMesh = mesh;
			Material m;
			filho.GetComponent<MeshRenderer>().sharedMaterial = o.material != null && l.materiais.TryGetValue(o.material, out m) ? m : new Material(Shader.Find("Standard"));
		}
		return modelo;
	}

	static void LeBlocos(BinaryReader r, long fim, int pai, Leitura l)
	{
		// A header is 2 bytes of id and 4 of length, and the length counts the header: a chunk at
		// 100 with length 20 ends at 120. A length under 6 puts the end before the data and
		// throws, which also keeps the loop moving forward.
		while (r.BaseStream.Position + 6 <= fim)
		{
			int id = r.ReadUInt16();
			long proximo = r.BaseStream.Position - 2 + r.ReadUInt32();
			if (proximo < r.BaseStream.Position)
			{
				throw new InvalidDataException("Bloco do 3ds com tamanho errado");
			}
			Objeto o = l.objetos.Count > 0 ? l.objetos[l.objetos.Count - 1] : null;
			switch (id)
			{
				case 0x4D4D: // principal
				case 0x3D3D: // editor
				case 0x4100: // malha de triangulos
				case 0xAFFF: // material
				case 0xA020: // cor difusa
				case 0xA200: // mapa de textura
					LeBlocos(r, proximo, id, l);
					break;
				case 0x4000:
					l.objetos.Add(new Objeto { nome = LeTexto(r) });
					LeBlocos(r, proximo, id, l);
					break;
				case 0x4110:
					o.vertices = new Vector3[r.ReadUInt16()];
					for (int i = 0; i < o.vertices.Length; i++)
					{
						float x = r.ReadSingle(), y = r.ReadSingle(), z = r.ReadSingle();
						o.vertices[i] = new Vector3(x, z, y);
					}
					break;
				case 0x4120:
					// Each face is three vertex indices and a flags word. The flags are skipped,
					// and the sub-chunks after the face list, such as the material list, are read
					// next.
					o.triangulos = new int[r.ReadUInt16() * 3];
					for (int i = 0; i < o.triangulos.Length; i += 3)
					{
						// Trocar Y com Z espelha o modelo, entao a ordem dos vertices vira para a face continuar de frente.
						o.triangulos[i] = r.ReadUInt16();
						o.triangulos[i + 2] = r.ReadUInt16();
						o.triangulos[i + 1] = r.ReadUInt16();
						r.ReadUInt16();
					}
					LeBlocos(r, proximo, id, l);
					break;
				case 0x4130:
					// Only the first material name of an object is kept, so all its faces share
					// that material.
					o.material = o.material ?? LeTexto(r);
					break;
				case 0x4140:
					o.uv = new Vector2[r.ReadUInt16()];
					for (int i = 0; i < o.uv.Length; i++)
					{
						o.uv[i] = new Vector2(r.ReadSingle(), r.ReadSingle());
					}
					break;
				case 0xA000:
					l.material = new Material(Shader.Find("Standard")) { name = LeTexto(r) };
					l.materiais[l.material.name] = l.material;
					break;
				case 0x0010:
					if (pai == 0xA020)
					{
						l.material.color = new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					}
					break;
				case 0x0011:
					if (pai == 0xA020)
					{
						l.material.color = new Color32(r.ReadByte(), r.ReadByte(), r.ReadByte(), 255);
					}
					break;
				case 0xA300:
					string arquivo = TexturePath + LeTexto(r);
					if (File.Exists(arquivo))
					{
						l.material.mainTexture = CyveviaUtils.CarregaTextura(arquivo);
					}
					break;
			}
			// Jumping to the chunk's end skips unknown chunks and whatever a case left unread.
			r.BaseStream.Position = proximo;
		}
	}

	static string LeTexto(BinaryReader r)
	{
		var sb = new StringBuilder();
		// The name is zero-terminated, and each byte becomes one char.
		for (byte b = r.ReadByte(); b != 0; b = r.ReadByte())
		{
			sb.Append((char)b);
		}
		return sb.ToString();
	}

	// The encoded .c1 format is not read or written: these two do nothing.
	public static GameObject Import3DS_C1(string caminho)
	{
		return null;
	}

	public static void SalvaModeloC1(string caminho)
	{
	}
}
