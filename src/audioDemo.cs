using UnityEngine;

/// <summary>
/// Plays the demo audio for a demonstration bus.
/// </summary>
public class audioDemo : MonoBehaviour
{
	public static audioDemo instance;

	void Awake()
	{
		instance = this;
	}

	public static void TocaDemoAgora()
	{
		instance.GetComponent<AudioSource>().Play();
	}
}
