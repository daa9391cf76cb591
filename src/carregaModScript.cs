/*
 * Holds a single inspector string field, scriptMain1, defaulting to "zzz".
 */
using UnityEngine;

public class carregaModScript : MonoBehaviour
{
    public string scriptMain1="zzz";
}
