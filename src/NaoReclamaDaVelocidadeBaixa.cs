using UnityEngine;

/*! \brief Classe usada para previnir que o jogador reclame da velocidade baixa (se a velocidade for baixa)
*/
public class NaoReclamaDaVelocidadeBaixa : MonoBehaviour
{
	private void OnTriggerEnter(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			// Inside a marked zone the low-speed complaint is turned off; leaving restores it.
			Cyvevia.CYVEVIAControlesBus.podeReclamarVelocidadeBaixa = false;
		}
	}

	private void OnTriggerExit(Collider c)
	{
		if (c.CompareTag("Player"))
		{
			// Overlapping zones share one static flag, so exiting any zone re-enables complaints.
			Cyvevia.CYVEVIAControlesBus.podeReclamarVelocidadeBaixa = true;
		}
	}
}
