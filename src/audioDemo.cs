using UnityEngine;

/// <summary>
/// Plays the demo audio for a demonstration bus.
/// </summary>
public class audioDemo : MonoBehaviour
{
	public static audioDemo instance;

	public static void TocaDemoAgora()
	{
	}
}
