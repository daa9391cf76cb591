/*
 * When a Player-tagged collider enters, asks the assigned tile trigger to load; a missing
 * reference is only logged.
 */
using UnityEngine;

public class carregaCenarioTrigger : MonoBehaviour {
    public CYVEVIATile_Trigger meuCarregador;
    void OnTriggerEnter (Collider c) {
        try {
            if (c.CompareTag ("Player")) {
                meuCarregador.TentaCarregar (true, false);
            }
        } catch {
            Debug.LogError ("Faltou coisar o meucarregador no objeto do trigger extra");
        }
    }
}
