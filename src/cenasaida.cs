/*
 * Quits the application as soon as this component starts; the Unity editor ignores the call.
 */
using UnityEngine;

public class cenasaida : MonoBehaviour
{

    void Start()
    {
        Application.Quit();
    }
}
