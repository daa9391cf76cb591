// Stand-in for the XFrame dynamic resolution asset: its manager component with the settings src gives it.
using UnityEngine;

namespace XFrameEffect
{
	public enum XFRAME_DOWNSAMPLING_METHOD { AdaptativeDownsampling }

	public class XFrameManager : MonoBehaviour
	{
		public XFRAME_DOWNSAMPLING_METHOD method;
		public int targetFPS;
		public float downsampling, staticCameraDownsampling;
		public bool manageShadows, reducePixelLights;
		public int antialias;
	}
}
