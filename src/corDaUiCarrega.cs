using UnityEngine;

public class corDaUiCarrega : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Reapplies the stored theme colour to this scene's main camera.
        CorDaUI.SetCorUICamera();

    }

}
