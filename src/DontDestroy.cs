using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		// Only works on root objects; reloading this scene adds another copy.
		DontDestroyOnLoad(gameObject);
	}
}
