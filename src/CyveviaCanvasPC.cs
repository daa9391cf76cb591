using UnityEngine;

/// <summary>
/// The PC canvas; says whether its console is open, which blocks game input.
/// </summary>
public class CyveviaCanvasPC : MonoBehaviour
{
	public static bool consoleAtivo;
}
