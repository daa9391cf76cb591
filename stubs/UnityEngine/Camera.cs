// Stand-in for the Unity engine: cameras, lights and skyboxes. Plain holders; Camera.main finds the
// main camera by its tag and ScreenPointToRay casts a perspective ray from the camera's transform.
using System.Linq;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
	public enum LightShadows { None, Hard, Soft }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		public bool allowMSAA = true;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 pos) { return ViewportPointToRay(new Vector3(pos.x / Screen.width, pos.y / Screen.height, pos.z)); }
		public Ray ViewportPointToRay(Vector3 pos)
		{
			float tan = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			var dir = new Vector3((pos.x * 2f - 1f) * tan * aspect, (pos.y * 2f - 1f) * tan, 1f);
			// The ray starts at the camera's position, not on its near plane as in Unity, and the
			// camera's viewport rect is ignored.
			return new Ray(transform.position, transform.TransformDirection(dir));
		}
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public sealed class Skybox : Behaviour
	{
		public Material material;
	}
}
