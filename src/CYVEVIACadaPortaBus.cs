using UnityEngine;

/// <summary>
/// One bus door: which door it is, whether passengers enter or leave by it, and its leaves' swing.
/// </summary>
public class CYVEVIACadaPortaBus : MonoBehaviour
{
	public enum idPorta { R1, R2, R3, R4, L1, L2, L3, L4 }

	public enum tipoAnimacaoPorta { pivot90graus }

	public idPorta tipoPorta;
	public tipoAnimacaoPorta tipoAnim;
	public bool ehEntrada;
	public bool ehSaida;
	public bool veioDoBlender;
	public bool veioDoMod000;
	public float grausGirarFolha1;
	public float grausGirarFolha2;
	public float tempoAberturaF1;
	public float tempoAberturaF2;
	public Transform[] objPortaFolha1;
	public Transform[] objPortaFolha2;
	public Cyvevia.CYVEVIAControlesBus scriptCyveviaControlesBus;

	bool aberta;
	float aberturaF1, aberturaF2;

	// Opens a closed door, closes an open one, with that door's sound.
	public void AbreFecha()
	{
		aberta = !aberta;
		AudioSource som = Som();
		if (som != null)
		{
			som.Play();
		}
	}

	AudioSource Som()
	{
		Cyvevia.CYVEVIAControlesBus c = scriptCyveviaControlesBus;
		if (c == null)
		{
			return null;
		}
		switch (tipoPorta)
		{
			case idPorta.R1: return aberta ? c.ASsomPorta1Abre : c.ASsomPorta1Fecha;
			case idPorta.R2: return aberta ? c.ASsomPorta2Abre : c.ASsomPorta2Fecha;
			case idPorta.R3: return aberta ? c.ASsomPorta3Abre : c.ASsomPorta3Fecha;
			case idPorta.L1: return aberta ? c.ASsomPortaEsq1Abre : c.ASsomPortaEsq1Fecha;
			case idPorta.L2: return aberta ? c.ASsomPortaEsq2Abre : c.ASsomPortaEsq2Fecha;
			case idPorta.L3: return aberta ? c.ASsomPortaEsq3Abre : c.ASsomPortaEsq3Fecha;
		}
		return null;
	}

	// pivot90graus: each leaf turns about its pivot's vertical axis (Z for a model from Blender) to its angle over its opening time.
	void Update()
	{
		aberturaF1 = Gira(objPortaFolha1, aberturaF1, grausGirarFolha1, tempoAberturaF1);
		aberturaF2 = Gira(objPortaFolha2, aberturaF2, grausGirarFolha2, tempoAberturaF2);
	}

	float Gira(Transform[] folhas, float abertura, float graus, float tempo)
	{
		float alvo = aberta ? 1f : 0f;
		if (abertura == alvo || folhas == null)
		{
			return abertura;
		}
		abertura = tempo > 0f ? Mathf.MoveTowards(abertura, alvo, Time.deltaTime / tempo) : alvo;
		foreach (Transform folha in folhas)
		{
			if (folha != null)
			{
				folha.localRotation = Quaternion.AngleAxis(graus * abertura, veioDoBlender ? Vector3.forward : Vector3.up);
			}
		}
		return abertura;
	}
}
