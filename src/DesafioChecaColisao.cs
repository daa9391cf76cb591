using UnityEngine;

public class DesafioChecaColisao : MonoBehaviour
{
    public static bool bateu = false;
    // Use this for initialization
    void Awake()
    {
        // Reset here so a value left from an earlier scene does not carry over.
        bateu = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (bateu)
        {
            Debug.LogError("Player bateu no desafio!");
        }
    }
}
