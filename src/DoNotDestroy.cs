using UnityEngine;

public class DoNotDestroy : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // DontDestroyOnLoad only works on root objects. On a child, Unity logs a warning instead.
        DontDestroyOnLoad(this.gameObject);
    }

}
