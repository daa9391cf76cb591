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
}
