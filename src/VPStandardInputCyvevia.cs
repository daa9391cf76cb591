using UnityEngine;

/// <summary>
/// Manual-gearbox input of the player bus: the gear buttons.
/// </summary>
public class VPStandardInputCyvevia : MonoBehaviour
{
	public void TocaMarcha1()
	{
		TocaMarcha(1);
	}

	public void TocaMarcha2()
	{
		TocaMarcha(2);
	}

	public void TocaMarcha3()
	{
		TocaMarcha(3);
	}

	public void TocaMarcha4()
	{
		TocaMarcha(4);
	}

	public void TocaMarcha5()
	{
		TocaMarcha(5);
	}

	public void TocaMarcha6()
	{
		TocaMarcha(6);
	}

	public void TocaMarchaN()
	{
		TocaMarcha(0);
	}

	public void TocaMarchaR()
	{
		TocaMarcha(-1);
	}

	// The gear asked of the vehicle: -1 reverse, 0 neutral, 1..6; the bus shows the gear it engages (busMarchaManual).
	void TocaMarcha(int marcha)
	{
		GetComponent<VehiclePhysics.VPVehicleController>().gearInput = marcha;
		AudioSource som = GetComponent<Cyvevia.CYVEVIAControlesBus>().ASsomLigaBotaoDeMarcha;
		if (som != null)
		{
			som.Play();
		}
	}
}
