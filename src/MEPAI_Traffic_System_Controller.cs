using UnityEngine;

/// <summary>
/// The traffic system's shared limits and counts of AI cars and pedestrians.
/// </summary>
public class MEPAI_Traffic_System_Controller : MonoBehaviour
{
	public static int maxCars;
	public static int currentCars;
	public static int maxPeds;
	public static int currentPeds;
	public static float speedBoost = 1f;
	public static float distanciaMaximaPraAnimarAI;
	public static float maxDistanciaDoPlayerPraSpawn;
	public static bool useRealisticMovement;
	public static bool MEPAI_MelhorDetecaoDoPlayer;

	public static void RemoveCar(GameObject carro)
	{
	}

	public static void MatarTodosCarros()
	{
	}
}
