using UnityEngine;

/// <summary>
/// Manual-gearbox input of the player bus: the gear buttons.
/// </summary>
public class VPStandardInputCyvevia : MonoBehaviour
{
	public void TocaMarcha1()
	{
	}

	public void TocaMarcha2()
	{
	}

	public void TocaMarcha3()
	{
	}

	public void TocaMarcha4()
	{
	}

	public void TocaMarcha5()
	{
	}

	public void TocaMarcha6()
	{
	}

	public void TocaMarchaN()
	{
	}

	public void TocaMarchaR()
	{
	}
}
