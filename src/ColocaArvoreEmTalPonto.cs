/*
 * When ColocaAgora is called, spawns one randomly picked prefab from arvores at the position and
 * rotation of each object tagged tagDasPlaceholders. With an empty array, nothing is searched or
 * spawned.
 */
using System;
using UnityEngine;

public class ColocaArvoreEmTalPonto : MonoBehaviour
{
    public GameObject[] arvores;
    public string tagDasPlaceholders;

    public void ColocaAgora()
    {
        int quantidadeDeTiposDeArvores = arvores.Length;
        if (quantidadeDeTiposDeArvores > 0)
        {
            GameObject[] placeholders = GameObject.FindGameObjectsWithTag(tagDasPlaceholders);
            foreach (GameObject placeholder in placeholders)
            {
                // With int bounds, the max is excluded, so with 3 prefabs i is 0, 1 or 2.
                int i = UnityEngine.Random.Range(0, quantidadeDeTiposDeArvores);
                Instantiate(arvores[i], placeholder.transform.position, placeholder.transform.rotation);
            }
        }



    }
}
