/*
 * Declares a plain class and a MonoBehaviour component, both with no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenFileNameWindows
{

}
public class OpenFileNameWindowsFuncao : MonoBehaviour
{
}
