/*
 * Links a chain of pedestrian waypoints by setting each WaiPointPeds child's nextWayPoint to its
 * neighbour in hierarchy order, forward or reversed. Awake does the linking when setOnAwake is
 * set, and the method is public so it can also run later. While linking it can mark every so many
 * newly linked points as custom spawners, and it either flags the chain's first and last points or
 * closes the chain into a loop.
 */
using UnityEngine;

public class AutoNextWaypointsPeds : MonoBehaviour
{
    public bool SetRandomCustomSpawners;
    public bool reverseOrder;
    public bool loop;
    private GameObject objParente; //atoa isso pra dar parent nos waypoints novos que crio
    Transform[] controlPointsList;
    private bool isLooping = false;
    public bool setOnAwake = true;
    public bool SetStartEndPoints = true;
    /// <summary>
    /// Gap for custom spawners: a point is marked once more than this many links have been made
    /// since the last mark, so with 3 the 4th, 8th and 12th new links are marked.
    /// </summary>
    public int DistanceBetweenCustomSpawners = 3;

    private void Awake()
    {
        if (setOnAwake)
        {
            AtribuiNextWaypointsAgoraLegacy();
        }
    }

    /// <summary>
    /// Same linking as the legacy method but over the children of objParente and with no loop
    /// option, so objParente has to be assigned before this runs.
    /// </summary>
    void AtribuiNextWaypointsAgora()
    {
        //atribui nextwaypoints
        WaiPointPeds[] todosBegin = objParente.transform.GetComponentsInChildren<WaiPointPeds>();
        int CustomSpawnerCounter = 0;

        if (reverseOrder)
        {
            for (int j = todosBegin.Length - 1; j > 0; j--)
            {
                // Points that already have a nextWayPoint keep it and do not advance the spawner
                // counter.
                if (!todosBegin[j].nextWayPoint)
                {
                    todosBegin[j].nextWayPoint = todosBegin[j - 1].transform;
                    if (SetRandomCustomSpawners){
                        CustomSpawnerCounter++;
                        if (CustomSpawnerCounter > DistanceBetweenCustomSpawners) {
                            CustomSpawnerCounter = 0;
                            todosBegin[j].isCustomSpawner = true;
                        }
                    }
                }
            }

            if (SetStartEndPoints) {
                todosBegin[0].ehFinal = true;
                todosBegin[todosBegin.Length - 1].ehInicio = true;
            }
        }
        else
        {
            for (int j = 0; j < todosBegin.Length - 1; j++)
            {
                if (!todosBegin[j].nextWayPoint)
                {
                    todosBegin[j].nextWayPoint = todosBegin[j + 1].transform;
                    if (SetRandomCustomSpawners){
                        CustomSpawnerCounter++;
                        if (CustomSpawnerCounter > DistanceBetweenCustomSpawners)
                        {
                            CustomSpawnerCounter = 0;
                            todosBegin[j].isCustomSpawner = true;
                        }
                    }
                }
            }

            if (SetStartEndPoints) {
                todosBegin[0].ehInicio = true;
                todosBegin[todosBegin.Length - 1].ehFinal = true;
            }
        }
    }

    /// <summary>
    /// Children are gathered depth-first, including this object if it carries the component; at
    /// least one is needed when loop or SetStartEndPoints is set, since index 0 is read after the
    /// loop.
    /// </summary>
    public void AtribuiNextWaypointsAgoraLegacy()
    {
        //atribui nextwaypoints
        WaiPointPeds[] todosBegin = transform.GetComponentsInChildren<WaiPointPeds>();
        int CustomSpawnerCounter = 0;

        if (reverseOrder)
        {
            // Walks from the last point down to index 1, so each point links to the one before it
            // and index 0 gets no link here.
            for (int j = todosBegin.Length - 1; j > 0; j--)
            {
                if (!todosBegin[j].nextWayPoint)
                {
                    todosBegin[j].nextWayPoint = todosBegin[j - 1].transform;
                    if (SetRandomCustomSpawners){
                        CustomSpawnerCounter++;
                        if (CustomSpawnerCounter > DistanceBetweenCustomSpawners) {
                            CustomSpawnerCounter = 0;
                            todosBegin[j].isCustomSpawner = true;
                        }
                    }
                }
            }

            // Looping closes the chain from index 0 back to the last point, overwriting any link
            // index 0 had, and skips the start and end flags.
            if (loop)
                todosBegin[0].nextWayPoint = todosBegin[todosBegin.Length - 1].transform;
            else if(SetStartEndPoints){
                todosBegin[0].ehFinal = true;
                todosBegin[todosBegin.Length - 1].ehInicio = true;
            }
        }
        else
        {
            for (int j = 0; j < todosBegin.Length - 1; j++)
            {
                if (!todosBegin[j].nextWayPoint)
                {
                    todosBegin[j].nextWayPoint = todosBegin[j + 1].transform;
                    // Trace with 3 and no prelinked points: the counter reaches 4 at j = 3, so
                    // that point is marked and the count restarts; the next mark is at j = 7.
                    if (SetRandomCustomSpawners){
                            CustomSpawnerCounter++;
                            if (CustomSpawnerCounter > DistanceBetweenCustomSpawners) {
                                CustomSpawnerCounter = 0;
                                todosBegin[j].isCustomSpawner = true;
                            }
                    }
                }
            }

            if (loop)
                todosBegin[todosBegin.Length - 1].nextWayPoint = todosBegin[0].transform;
            else if(SetStartEndPoints){
                todosBegin[0].ehInicio = true;
                todosBegin[todosBegin.Length - 1].ehFinal = true;
            }


        }
    }

}
