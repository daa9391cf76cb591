// Stand-in for the Unity engine: audio. Plain holders; AudioSource.Play / Stop / Pause set isPlaying.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int channels, frequency, samples;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// Both PlayOneShot overloads do nothing and leave isPlaying as it was, where Unity plays
		/// the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }

		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { isPlaying = false; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public sealed class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f, lowpassResonanceQ = 1f;
	}
}
