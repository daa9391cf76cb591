/*
 * Draws a red, 5-wide world-space line through the positions of this object's child transforms. It
 * refreshes every 3 seconds after a 2-second delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineRendererGPS : MonoBehaviour 
{
    LineRenderer linha;
    List<Vector3> listaPosicoes;
    Transform[] objFilhos;

    // Use this for initialization
    void Awake ()
    {
        linha = gameObject.AddComponent<LineRenderer>();

        linha.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        linha.receiveShadows = false;
        linha.useWorldSpace = true;
        linha.startWidth = 5;
        linha.endWidth = 5;
        gameObject.layer = 27;

        linha.material = new Material(Shader.Find("Legacy Shaders/Self-Illumin/Diffuse")); 
        linha.material.color = Color.red;
	}
    void Start()
    {
        listaPosicoes = new List<Vector3>();
        // The transform list is captured once, so children added later are not drawn. Entry 0 is
        // this object's own transform, which is why the loop starts at 1.
        objFilhos = GetComponentsInChildren<Transform>();

        InvokeRepeating("AtualizaLinhas", 2, 3);
    }

    void AtualizaLinhas()
    {
        listaPosicoes.Clear();
        for (int i = 1; i < objFilhos.Length; i++)
        {
            try
            {
                // A child that throws here is skipped, which shortens the line.
                listaPosicoes.Add(objFilhos[i].position);
            }
            catch { }
        }
        // The vertex count is set to the gathered count before the positions array is assigned.
        linha.SetVertexCount(listaPosicoes.Count);
        linha.SetPositions(listaPosicoes.ToArray()); 
    }
}
