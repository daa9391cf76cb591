/*
 * Plain data holder: four public flags, no behaviour of its own.
 */
using UnityEngine;

public class lugarNoBusao : MonoBehaviour
{
    public bool ehSentado;
    public bool tahOcupado;
    public bool ehAntesDaCatraca;
    public bool temGenteMesmo;
}
