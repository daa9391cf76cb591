/*
 * Holds static strings for bus, map and entry point, and Start does nothing.
 */
using UnityEngine;

public class LoadConfigsAndMap : MonoBehaviour 
{
    public static string onibus;
    public static string mapa;
    public static string entrypoint;
    // Use this for initialization
    void Start () 
    {
        
	}
}
