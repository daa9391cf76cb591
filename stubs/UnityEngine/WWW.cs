// Stand-in for the Unity engine: the old WWW download class, for local files ("file://" addresses),
// read at once.
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public readonly byte[] bytes;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try { bytes = File.ReadAllBytes(path); }
			catch (System.Exception) { bytes = new byte[0]; }
		}

		public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }
	}
}
