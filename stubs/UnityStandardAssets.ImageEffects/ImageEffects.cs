// Stand-in for Unity's Standard Assets image effects: camera effect components that only hold their enabled flag.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour
	{
	}

	public class BlurOptimized : MonoBehaviour
	{
	}

	public class Bloom : MonoBehaviour
	{
	}

	public class ScreenSpaceAmbientOcclusion : MonoBehaviour
	{
	}

	public class Tonemapping : MonoBehaviour
	{
	}

	public class Antialiasing : MonoBehaviour
	{
	}
}
