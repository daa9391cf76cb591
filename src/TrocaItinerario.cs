using UnityEngine;

/// <summary>
/// Changes the bus's destination signs, chosen by pref letreiro (-1 = automatic).
/// </summary>
public class TrocaItinerario : MonoBehaviour
{
	public Renderer[] meshsLetreiros;
	public Renderer[] meshsCapelinhasDigitais;
	public Renderer[] meshsLetreirosLonaSoLinha;
	public Renderer[] meshsLetreirosLonaSoDestinos;
	public Renderer[] meshsCapelinhasPVC;
	public bool usarLetreiroDigital;
	public bool usarCapelinhaDigital;
	public bool usarLetreiroLonaSoLinha;
	public bool usarLetreiroLonaSoDestino;
	public bool usarCapelinhaPVC;

	public void TrocaItinerarioAutomatico()
	{
	}
}
