using UnityEngine;

/// <summary>
/// A passenger that boards a bus, rides it and gets off.
/// </summary>
public class Passageiros : MonoBehaviour
{
	public Cyvevia.CYVEVIAControlesBus scriptDoMeuBusaoQueTou;
	public bool PodeAndarDentroDoBus;

	public void AcabouDeSair()
	{
	}

	public void VaiDescerNoFinalAgora()
	{
	}
}
