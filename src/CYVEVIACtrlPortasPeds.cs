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
		AbreFecha(PortasDireitas, CYVEVIACadaPortaBus.idPorta.R1);
	}

	public void AbreFechaPortaDir2()
	{
		AbreFecha(PortasDireitas, CYVEVIACadaPortaBus.idPorta.R2);
	}

	public void AbreFechaPortaDir3()
	{
		AbreFecha(PortasDireitas, CYVEVIACadaPortaBus.idPorta.R3);
	}

	public void AbreFechaPortaDir4()
	{
		AbreFecha(PortasDireitas, CYVEVIACadaPortaBus.idPorta.R4);
	}

	public void AbreFechaPortaEsq1()
	{
		AbreFecha(PortasEsquerdas, CYVEVIACadaPortaBus.idPorta.L1);
	}

	public void AbreFechaPortaEsq2()
	{
		AbreFecha(PortasEsquerdas, CYVEVIACadaPortaBus.idPorta.L2);
	}

	public void AbreFechaPortaEsq3()
	{
		AbreFecha(PortasEsquerdas, CYVEVIACadaPortaBus.idPorta.L3);
	}

	public void AbreFechaPortaEsq4()
	{
		AbreFecha(PortasEsquerdas, CYVEVIACadaPortaBus.idPorta.L4);
	}

	// The arrays skip the doors a bus does not have, so a door is found by its id; a missing one does nothing.
	static void AbreFecha(CYVEVIACadaPortaBus[] portas, CYVEVIACadaPortaBus.idPorta id)
	{
		foreach (CYVEVIACadaPortaBus porta in portas)
		{
			if (porta != null && porta.tipoPorta == id)
			{
				porta.AbreFecha();
			}
		}
	}
}
