/*
 * Destroys its own GameObject in Awake when the onibusEstacionados preference is 0, and otherwise
 * only by a random roll.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class desativaBusaoEstacionado : MonoBehaviour
{
    public int chanceDeAparecerEm100 = 70;
    // Use this for initialization
    void Awake()
    {
        bool destruir = false;
        if (CyveviaPrefs.GetInt("onibusEstacionados", 1) == 0)
        {
            destruir = true;
        }

        if (!destruir)
        {
            // Range(0, 100) gives 0 to 99, so with 70 the object stays for rolls 0 to 70, 71 in
            // 100.
            destruir = UnityEngine.Random.Range(0, 100) > chanceDeAparecerEm100;
        }

        if (destruir)
        {
            Destroy(this.gameObject);
        }
    }
}
