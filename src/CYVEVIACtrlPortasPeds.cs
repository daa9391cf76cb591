using UnityEngine;

/// <summary>
/// Opens and closes the bus doors and holds the bus's seated and standing passenger places.
/// </summary>
public class CYVEVIACtrlPortasPeds : MonoBehaviour
{
	public Transform[] pedsSentados;
	public Transform[] pedsEmPe;
	public CYVEVIACadaPortaBus[] PortasDireitas;
	public CYVEVIACadaPortaBus[] PortasEsquerdas;

	public void AbreFechaPortaDir1()
	{
	}

	public void AbreFechaPortaDir2()
	{
	}

	public void AbreFechaPortaDir3()
	{
	}

	public void AbreFechaPortaDir4()
	{
	}

	public void AbreFechaPortaEsq1()
	{
	}

	public void AbreFechaPortaEsq2()
	{
	}

	public void AbreFechaPortaEsq3()
	{
	}

	public void AbreFechaPortaEsq4()
	{
	}
}
