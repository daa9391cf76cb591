/// <summary>
/// The game's one store of settings, over PlayerPrefs. Save and SaveNow both write the file.
/// </summary>
public static class CyveviaPrefs
{
	/// <summary>
	/// Each getter returns defaultValue when the key is absent, as PlayerPrefs does. A key stored
	/// under another type also reads as the default.
	/// </summary>
	public static int GetInt(string key, int defaultValue) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue); }

	public static float GetFloat(string key, float defaultValue) { return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue); }

	public static string GetString(string key, string defaultValue) { return UnityEngine.PlayerPrefs.GetString(key, defaultValue); }

	/// <summary>
	/// Setters change only the in-memory store. A change reaches disk on Save or SaveNow, or when
	/// PlayerPrefs writes on application quit.
	/// </summary>
	public static void SetInt(string key, int value) { UnityEngine.PlayerPrefs.SetInt(key, value); }

	public static void SetFloat(string key, float value) { UnityEngine.PlayerPrefs.SetFloat(key, value); }

	public static void SetString(string key, string value) { UnityEngine.PlayerPrefs.SetString(key, value); }

	public static void Save() { UnityEngine.PlayerPrefs.Save(); }

	public static void SaveNow() { UnityEngine.PlayerPrefs.Save(); }
}
