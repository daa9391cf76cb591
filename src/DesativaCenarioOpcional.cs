/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DesativaCenarioOpcional : MonoBehaviour
{
}
