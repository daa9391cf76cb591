// Stand-in for the Unity engine: terrains. Plain holders of their drawing settings.
namespace UnityEngine
{
	public sealed class Terrain : Behaviour
	{
		public float heightmapPixelError = 5f, basemapDistance = 1000f, detailObjectDistance = 80f, detailObjectDensity = 1f, treeDistance = 5000f, treeBillboardDistance = 50f, treeCrossFadeLength = 5f;
		public int treeMaximumFullLODCount = 50;
		public bool drawTreesAndFoliage = true, collectDetailPatches = true;
	}
}
