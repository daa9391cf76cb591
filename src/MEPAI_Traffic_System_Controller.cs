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
	// Wheels turn within the 100 where a car's lights and sound play; a car past 400 is taken away.
	public static float distanciaMaximaPraAnimarAI = 100f;
	public static float maxDistanciaDoPlayerPraSpawn = 400f;
	public static bool useRealisticMovement;
	public static bool MEPAI_MelhorDetecaoDoPlayer;

	void Awake()
	{
		maxCars = CyveviaPrefs.GetInt("maxCars", 10);
		maxPeds = CyveviaPrefs.GetInt("maxPeds", 10);
		LimitarTrafegoNesseMapa limite = FindObjectOfType<LimitarTrafegoNesseMapa>();
		if (limite)
		{
			maxCars = System.Math.Min(maxCars, limite.limitAICars);
			maxPeds = System.Math.Min(maxPeds, limite.limitAIPeds);
		}
	}

	void Start()
	{
		currentCars = FindObjectsOfType<NovoAI_SegueWaypoint>().Length;
	}

	// A removed car is switched off, to be placed again later; a car already off is not counted twice.
	public static void RemoveCar(GameObject carro)
	{
		if (!carro.activeSelf)
			return;
		carro.SetActive(false);
		currentCars--;
	}

	public static void MatarTodosCarros()
	{
		foreach (NovoAI_SegueWaypoint carro in FindObjectsOfType<NovoAI_SegueWaypoint>())
			RemoveCar(carro.gameObject);
	}
}
