/*
 * Holds per-map traffic limits for AI pedestrians, buses and cars as inspector fields.
 */
using UnityEngine;

public class LimitarTrafegoNesseMapa : MonoBehaviour 
{
    public int limitAIPeds;
    public int limitAIBuses = 1;
    public int limitAICars = 10;
}
