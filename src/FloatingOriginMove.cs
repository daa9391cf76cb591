using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the world back to the origin when FloatingOrigin asks for it.
/// </summary>
public class FloatingOriginMove : MonoBehaviour
{
	public static Vector3 cameraPosition;
	public static bool podeMover;

	// Every root of every loaded scene is shifted by the camera's offset, so the camera ends at the origin.
	void Update()
	{
		if (!podeMover)
		{
			return;
		}
		podeMover = false;
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			foreach (GameObject raiz in SceneManager.GetSceneAt(i).GetRootGameObjects())
			{
				raiz.transform.position -= cameraPosition;
			}
		}
		Physics.SyncTransforms();
	}
}
