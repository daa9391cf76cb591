using UnityEngine;

/// <summary>Setup do rodador da skin de onibus flutuando</summary>
public class spawnBusuSkin : MonoBehaviour
{
    // Update é chamado uma vez por frame
    void Update()
    {
        // Spins in place around its own up axis at 15 degrees per second, so a full turn takes 24
        // seconds.
        transform.RotateAround(transform.position, transform.up, Time.deltaTime * 15f);
    }

}
