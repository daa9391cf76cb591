using UnityEngine;

/*! \brief  Classe que dita se o celular deve desligar ou nao a ultima camada de tela antes de desligar [ bloquear a tela ]
*/
public class NaoApagaTela : MonoBehaviour
{
	void Awake()
	{
		// Keeps the screen from dimming or locking while this object is alive in the scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
