/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

public class desafioColisor : MonoBehaviour
{
}
