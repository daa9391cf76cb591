/*
 * Holds the Passageiros object assigned to this Catraca component.
 */
using UnityEngine;


public class Catraca : MonoBehaviour
{
    public Passageiros passageiroNaCatraca;

}
