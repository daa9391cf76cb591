using UnityEngine;

/// <summary>
/// A passenger that boards a bus, rides it and gets off.
/// </summary>
public class Passageiros : MonoBehaviour
{
	public Cyvevia.CYVEVIAControlesBus scriptDoMeuBusaoQueTou;
	public bool PodeAndarDentroDoBus;

	// Off the bus for good: the passenger is cleared from the scene.
	public void AcabouDeSair()
	{
		Destroy(gameObject);
	}

	public void VaiDescerNoFinalAgora()
	{
		AcabouDeSair();
	}
}
