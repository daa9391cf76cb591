using UnityEngine;

/// <summary>
/// Marks the demonstration bus on the skin choice screen.
/// </summary>
public class rodaBusDemo : MonoBehaviour
{
}
