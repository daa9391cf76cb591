using UnityEngine;

/// <summary>
/// Links the child WaiPointCYVEVIA components into a chain through nextWayPoint, in hierarchy order
/// or reversed. It can also sample Catmull-Rom points between control points into new waypoints.
/// </summary>
public class AutoNextWaypoints : MonoBehaviour
{
    public bool SetRandomCustomSpawners;
    public bool reverseOrder;
    public bool loop;
    private GameObject objParente; //atoa isso pra dar parent nos waypoints novos que crio
    Transform[] controlPointsList;
    private bool isLooping = false;
    public bool setOnAwake = true;
    public bool SetStartEndPoints = true;
    public int DistanceBetweenCustomSpawners = 3;

    private void Awake()
    {
        // With setOnAwake off, nothing is linked until AtribuiNextWaypointsAgoraLegacy is called
        // from outside.
        if (setOnAwake)
        {
            AtribuiNextWaypointsAgoraLegacy();
        }
    }

    void CriaWaypointsIntermediarios()
    {
        // GetComponentsInChildren includes this object's own transform at index 0, so the child
        // control points start at index 1.
        controlPointsList = GetComponentsInChildren<Transform>();

        // The new object sits at the scene root, not under this one, so the generated waypoints
        // survive the Destroy(gameObject) below. AtribuiNextWaypointsAgora reads only them.
        objParente = new GameObject();

        // Loop through the control points
        for (var i = 0; i < controlPointsList.Length; i++)
        {

            // If the control point is 0 or too close to the end then don't create waypoints (if it is not a loop)
            if ((i == 0 || i == controlPointsList.Length - 2 || i == controlPointsList.Length - 1) && !isLooping)
            {
                // isLooping is never set true here, so index 0 (this object) and the last two
                // points are always skipped.
                continue;
            }
            // Segments are built only from index 5 onward; indices 1 to 4 never get intermediate
            // points.
            if (i > 4)
            {
                CriaWaypointNovo(i);
            }
        }

        // Linking has to come before Destroy. Destroy is deferred to the end of the frame, and the
        // new waypoints are not children of this object anyway.
        AtribuiNextWaypointsAgora();
        Destroy(gameObject);
    }

    /// <summary>
    /// Creates a "newWP" under objParente and copies the spawner flags onto it. altWayPoint is
    /// assigned only when non-null, so otherwise the component keeps its default. Any exception is
    /// swallowed, so a failure leaves no waypoint and no log.
    /// </summary>
    void InstanciaWaypoint(Vector3 posicao, bool isSpawner, bool isCustomSpawner, Transform altWayPoint)
    {
        try
        {
            GameObject novoIndicador = new GameObject();
            novoIndicador.transform.position = posicao;
            novoIndicador.name = "newWP";

            novoIndicador.transform.SetParent(objParente.transform);
            WaiPointCYVEVIA novoWP = novoIndicador.AddComponent<WaiPointCYVEVIA>();
            novoWP.isSpawner = isSpawner;
            novoWP.isCustomSpawner = isCustomSpawner;
            if (altWayPoint != null) {
                novoWP.altWayPoint = altWayPoint;
            }
        } catch {
        }
    }

    /// <summary>
    /// Emits 5 points for the segment p1 to p2, at t = 0.2, 0.4, 0.6, 0.8 and 1.0. t = 0 (p1
    /// itself) is not emitted, and t = 1 lands exactly on p2. Each point copies the flags of
    /// control point pos.
    /// </summary>
    void CriaWaypointNovo(int pos)
    {
        Vector3 p0 = controlPointsList[ClampListPos(pos - 1)].position;
        Vector3 p1 = controlPointsList[pos].position;
        Vector3 p2 = controlPointsList[ClampListPos(pos + 1)].position;
        Vector3 p3 = controlPointsList[ClampListPos(pos + 2)].position;

        // The start position of the line
        Vector3 lastPos = p1;

        // The spline's resolution
        // Make sure it's is adding up to 1, so 0.3 will give a gap, but 0.2 will work
        var resolution = 0.2f;

        // How many times should we loop?
        int loops = Mathf.FloorToInt(1f / resolution);

        for (int i = 1; i <= loops; i++)
        {

            // Which t position are we at?
            float t = i * resolution;

            // Find the coordinate between the end points with a Catmull-Rom spline
            Vector3 newPos = GetCatmullRomPosition(t, p0, p1, p2, p3);

            try
            {
                // GetComponent returns null on a control point without WaiPointCYVEVIA. Reading
                // isSpawner then throws, and the catch drops that sample silently.
                WaiPointCYVEVIA existente = controlPointsList[pos].GetComponent<WaiPointCYVEVIA>();
                InstanciaWaypoint(newPos, existente.isSpawner, existente.isCustomSpawner, existente.altWayPoint);
            } catch {
            }

            lastPos = newPos;
        }
    }

    /// <summary>
    /// Same sampling as CriaWaypointNovo, drawn as 5 line segments. Gizmos only draw when called
    /// from a gizmo drawing callback.
    /// </summary>
    void DisplayCatmullRomSpline(int pos)
    {


        // The 4 points we need to form a spline between p1 and p2
        Vector3 p0 = controlPointsList[ClampListPos(pos - 1)].position;
        Vector3 p1 = controlPointsList[pos].position;
        Vector3 p2 = controlPointsList[ClampListPos(pos + 1)].position;
        Vector3 p3 = controlPointsList[ClampListPos(pos + 2)].position;

        // The start position of the line
        Vector3 lastPos = p1;

        // The spline's resolution
        // Make sure it's is adding up to 1, so 0.3 will give a gap, but 0.2 will work
        var resolution = 0.2f;

        // How many times should we loop?
        int loops = Mathf.FloorToInt(1f / resolution);

        for (int i = 1; i <= loops; i++)
        {

            // Which t position are we at?
            float t = i * resolution;

            // Find the coordinate between the end points with a Catmull-Rom spline
            Vector3 newPos = GetCatmullRomPosition(t, p0, p1, p2, p3);

            // Draw this line segment
            Gizmos.DrawLine(lastPos, newPos);

            // Save this pos so we can draw the next line segment
            lastPos = newPos;
        }
    }

    /// <summary>
    /// Wraps out-of-range indices. With Length 10: -1 gives 9, 10 gives 0, 11 gives 1. Any value
    /// below -1 also gives Length-1, and any above Length+1 gives 1. A wrap to 0 lands on this
    /// object's own transform.
    /// </summary>
    int ClampListPos(int pos)
    {
        if (pos < 0)
        {
            pos = controlPointsList.Length - 1;
        }

        if (pos > controlPointsList.Length)
        {
            pos = 1;
        }
        else if (pos > controlPointsList.Length - 1)
        {
            pos = 0;
        }


        return pos;
    }

    /// <summary>
    /// At t = 0 the result is p1, and at t = 1 it is p2. Example in one axis with p0..p3 = 0,1,2,3
    /// and t = 0.5: a=2, b=2, c=0, d=0, so the result is 0.5*(2+1) = 1.5.
    /// </summary>
    Vector3 GetCatmullRomPosition(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        // The coefficients of the cubic polynomial (except the 0.5f * which I added later for performance)
        Vector3 a = 2f * p1;
        Vector3 b = p2 - p0;
        Vector3 c = 2f * p0 - 5f * p1 + 4f * p2 - p3;
        Vector3 d = -p0 + 3f * p1 - 3f * p2 + p3;

        // The cubic polynomial: a + b * t + c * t^2 + d * t^3
        Vector3 pos = 0.5f * (a + (b * t) + (c * t * t) + (d * t * t * t));

        return pos;
    }

    /// <summary>
    /// Order is hierarchy order under objParente, which is the order InstanciaWaypoint created
    /// them. The loop setting is ignored here.
    /// </summary>
    void AtribuiNextWaypointsAgora()
    {
        //atribui nextwaypoints
        WaiPointCYVEVIA[] todosBegin = objParente.transform.GetComponentsInChildren<WaiPointCYVEVIA>();
        // Counts only waypoints linked in this pass. With DistanceBetweenCustomSpawners 3, the
        // 4th, 8th, 12th... linked waypoints become custom spawners. With 0 or less, every linked
        // one does. Flags are only ever set true, never cleared.
        int CustomSpawnerCounter = 0;

        if (reverseOrder)
        {
            for (int j = todosBegin.Length - 1; j > 0; j--)
            {
                // A nextWayPoint set beforehand is kept, and that waypoint does not advance the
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

            // With no waypoints the loops do nothing and this indexing throws
            // IndexOutOfRangeException. With one waypoint it gets both ehInicio and ehFinal.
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
    /// Same linking as AtribuiNextWaypointsAgora, but over this object's own children. A
    /// WaiPointCYVEVIA on this object itself would come first. loop closes the chain instead of
    /// marking the ends.
    /// </summary>
    public void AtribuiNextWaypointsAgoraLegacy()
    {
        //atribui nextwaypoints
        WaiPointCYVEVIA[] todosBegin = transform.GetComponentsInChildren<WaiPointCYVEVIA>();
        int CustomSpawnerCounter = 0;

        if (reverseOrder)
        {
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

            // This closing link overwrites any existing nextWayPoint on index 0, unlike the pass
            // above. With loop on, ehInicio and ehFinal are not set.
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
                    if (SetRandomCustomSpawners){
                            CustomSpawnerCounter++;
                            if (CustomSpawnerCounter > DistanceBetweenCustomSpawners) {
                                CustomSpawnerCounter = 0;
                                todosBegin[j].isCustomSpawner = true;
                            }
                    }
                }
            }

            // Forward order closes last to first. An empty child list throws
            // IndexOutOfRangeException here as well.
            if (loop)
                todosBegin[todosBegin.Length - 1].nextWayPoint = todosBegin[0].transform;
            else if(SetStartEndPoints){
                todosBegin[0].ehInicio = true;
                todosBegin[todosBegin.Length - 1].ehFinal = true;
            }


        }
    }

}
