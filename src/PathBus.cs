using UnityEngine;

/// <summary>
/// One point of a passenger path inside a bus, leading to or from a door.
/// </summary>
public class PathBus : MonoBehaviour
{
	public bool teleportaProProximo;
	public bool releaseParent;
	public bool esperaNaPortaDeSaida;
	public bool ehSaidaEsquerda;
	public CYVEVIACadaPortaBus scriptDaPortaDeSaida;
}
