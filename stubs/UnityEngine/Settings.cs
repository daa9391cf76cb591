// Stand-in for the Unity engine: render, quality and screen settings, system facts, screenshots.
// Plain holders of their values; ScreenCapture writes a blank PNG of the screen's size.
using System.IO;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public static class RenderSettings
	{
		public static AmbientMode ambientMode;
		public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
		public static Material skybox;
		static RenderSettings() { Reset(); }
		internal static void Reset()
		{
			ambientMode = AmbientMode.Skybox;
			ambientSkyColor = new Color(0.212f, 0.227f, 0.259f);
			ambientEquatorColor = new Color(0.114f, 0.125f, 0.133f);
			ambientGroundColor = new Color(0.047f, 0.043f, 0.035f);
			skybox = null;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Complete (vsync on)", "Complete (vsync off)" };
		public static float shadowDistance;
		static QualitySettings() { Reset(); }
		internal static void Reset() { level = 5; shadowDistance = 150f; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width, height, sleepTimeout;
		public static bool lockCursor;
		static Screen() { Reset(); }
		internal static void Reset() { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; lockCursor = false; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// The fullscreen argument is ignored and the new size applies at once, unlike Unity, which
		/// switches the full-screen mode too and applies the change only at the end of the current
		/// frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize = 8192, graphicsMemorySize = 2048;
		public static GraphicsDeviceType graphicsDeviceType = GraphicsDeviceType.OpenGLCore;
	}

	public static class DynamicGI
	{
		/// <summary>
		/// An empty body in this stub, unlike Unity, which schedules a refresh of the environment
		/// lighting.
		/// </summary>
		public static void UpdateEnvironment() { }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
			// The file is written at once during the call, whereas Unity captures the rendered
			// frame at the end of the frame.
			try { File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG()); }
			catch (IOException e) { Debug.LogError("Failed to store screen shot (" + path + "): " + e.Message); }
		}
	}
}
