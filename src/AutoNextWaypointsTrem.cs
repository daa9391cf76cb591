/*
 * Links a chain of WaiPointTrem waypoints into a path by setting each one's nextWayPoint,
 * optionally in reverse order, and can mark start and end points and turn waypoints into custom
 * spawners at a fixed spacing. On Awake the legacy linker runs directly on this object's existing
 * children. CriaWaypointsIntermediarios takes a different route: it samples a Catmull-Rom curve
 * through the child transforms, creates new waypoints under a fresh parent, links them, and then
 * destroys this object. The control-point array and that parent are shared state, so both must be
 * set before any waypoint is instantiated.
 */
using UnityEngine;

public class AutoNextWaypointsTrem : MonoBehaviour {

	public bool SetRandomCustomSpawners;
	public bool setOnAwake = true;
	public bool reverseOrder;
	public bool loop;
	public bool SetStartEndPoints = true;
	public int DistanceBetweenCustomSpawners = 3;
	GameObject objParente;

	Transform[] controlPointsList;
	bool isLooping;

	void Awake(){
		if (setOnAwake) {
			AtribuiNextWaypointsAgoraLegacy();
		}
	}

	void CriaWaypointsIntermediarios(){
		// GetComponentsInChildren includes this object's own transform, so index 0 is the parent
		// and is skipped below.
		controlPointsList = GetComponentsInChildren<Transform>();
		// The new parent sits at the scene root rather than under this object, so the generated
		// waypoints survive the Destroy at the end.
		objParente = new GameObject();

		for (int i = 0; i < controlPointsList.Length; i++) {
			// Unless looping, the last two indices are skipped because a segment starting there
			// would need points at i + 1 and i + 2.
			if ((i == 0 || i == controlPointsList.Length - 2 || i == controlPointsList.Length - 1) && !isLooping) {
				continue;
			}

			if (i > 4)
				CriaWaypointNovo(i);
		}


		AtribuiNextWaypointsAgora();

		// Destroy runs only after linking, because the linking reads the waypoints under
		// objParente.
		Destroy(gameObject);
	}


	/// <summary>
	/// Each generated waypoint copies the spawner flags and alternate waypoint of the control point
	/// it came from. Exceptions are swallowed, so one failure does not stop the sampling loop.
	/// </summary>
	void InstanciaWaypoint(Vector3 posicao, bool isSpawner, bool isCustomSpawner, Transform altWayPoint){

		try{
		GameObject novoWp = new GameObject();
		novoWp.transform.position = posicao;
		novoWp.name = "newWP";
		novoWp.transform.SetParent(objParente.transform);
		WaiPointTrem scriptNovoWp = novoWp.AddComponent<WaiPointTrem>();

		scriptNovoWp.isSpawner = isSpawner;
		scriptNovoWp.isCustomSpawner = isCustomSpawner;

			if (altWayPoint != null){
				scriptNovoWp.altWayPoint = altWayPoint;
			}
		}catch{}
	}

	void CriaWaypointNovo(int pos)
	{
		Vector3 p0 = controlPointsList[ClampListPos(pos - 1)].position;
		Vector3 p1 = controlPointsList[pos].position;
		Vector3 p2 = controlPointsList[ClampListPos(pos + 1)].position;
		Vector3 p3 = controlPointsList[ClampListPos(pos + 2)].position;

		Vector3 lastPos = p1;
		float resolution = 0.2f;
		// 1 / 0.2 gives 5 steps with t = 0.2, 0.4, 0.6, 0.8 and 1.0. Because t = 0 is left out, p1
		// is not repeated; t = 1 lands exactly on p2.
		int loops = Mathf.FloorToInt(1f / resolution);

		for (int i = 1; i <= loops; i++)
		{
			float t = i * resolution;
			Vector3 newPos = GetCatmullRomPosition(t, p0, p1, p2, p3);
				try{
					// If reading the source control point throws, that sample is skipped.
					WaiPointTrem scriptWaypointMae = controlPointsList[pos].GetComponent<WaiPointTrem>();
					InstanciaWaypoint(newPos, scriptWaypointMae.isSpawner, scriptWaypointMae.isCustomSpawner, scriptWaypointMae.altWayPoint);
				}catch{}
				lastPos = newPos;
		}
	}

	/// <summary>
	/// This draws the same samples as lines, so it only has an effect while gizmos are being drawn.
	/// </summary>
	void DisplayCatmullRomSpline(int pos)
	{
		Vector3 p0 = controlPointsList[ClampListPos(pos - 1)].position;
		Vector3 p1 = controlPointsList[pos].position;
		Vector3 p2 = controlPointsList[ClampListPos(pos + 1)].position;
		Vector3 p3 = controlPointsList[ClampListPos(pos + 2)].position;

		Vector3 lastPos = p1;
		float resolution = 0.2f;
		int loops = Mathf.FloorToInt(1f / resolution);

		for (int i = 1; i <= loops; i++)
		{
			float t = i * resolution;
			Vector3 newPos = GetCatmullRomPosition(t, p0, p1, p2, p3);
			Gizmos.DrawLine(lastPos, newPos);
			lastPos = newPos;
		}
	}


	//Clamp the list positions to allow looping
	int ClampListPos(int pos)
	{
		// With 10 points: -1 becomes 9, 10 becomes 0, and 11 or more becomes 1.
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


	//Returns a position between 4 Vector3 with Catmull-Rom spline algorithm
	Vector3 GetCatmullRomPosition(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		//The coefficients of the cubic polynomial (except the 0.5f * which I added later for performance)
		Vector3 a = 2f * p1;
		// At t = 0 the sum is 2p1, which halves to p1. At t = 1 the terms sum to 2p2, which halves
		// to p2. So each piece of the curve runs from p1 to p2.
		Vector3 b = p2 - p0;
		Vector3 c = 2f * p0 - 5f * p1 + 4f * p2 - p3;
		Vector3 d = -p0 + 3f * p1 - 3f * p2 + p3;

		//The cubic polynomial: a + b * t + c * t^2 + d * t^3
		Vector3 pos = 0.5f * (a + b * t + c * t * t + d * t * t * t);

		return pos;
	}

	void AtribuiNextWaypointsAgora()
	{
		// This local array hides the field and holds only the generated waypoints.
		WaiPointTrem[] controlPointsList = objParente.transform.GetComponentsInChildren<WaiPointTrem>();
		//proximo waypoint
		int contadorProximo = 0;
		int p;


		//reverse
		if (reverseOrder) {
			for (p = controlPointsList.Length -1; p > 0; p--) {
				// Links that already exist are kept. The spawner counter advances only for newly
				// linked points, so a DistanceBetweenCustomSpawners of 3 makes every fourth new
				// link a custom spawner.
				if (!controlPointsList [p].nextWayPoint) {
					controlPointsList [p].nextWayPoint = controlPointsList [p - 1].transform;

					//se tiver set random spawners
					if (SetRandomCustomSpawners) {
						contadorProximo++;

						if(contadorProximo > DistanceBetweenCustomSpawners) {
							contadorProximo = 0;
							controlPointsList [p].isCustomSpawner = true;
						}
					}
				}
			}

			if(SetStartEndPoints){
				// In reverse order the first array entry is the end of the path. Setting these
				// flags needs at least one waypoint.
				controlPointsList [0].ehFinal = true;
				controlPointsList [controlPointsList.Length - 1].ehInicio = true;
			}


			//normal
		} else {
			for (p = 0; p < controlPointsList.Length - 1; p++) {
				if (!controlPointsList [p].nextWayPoint) {
					controlPointsList [p].nextWayPoint = controlPointsList [p + 1].transform;

					//se tiver set random spawners
					if (SetRandomCustomSpawners) {
						contadorProximo++;

						if(contadorProximo > DistanceBetweenCustomSpawners) {
							contadorProximo = 0;
							controlPointsList [p].isCustomSpawner = true;
						}
					}
				}
			}

			if(SetStartEndPoints){
				controlPointsList [0].ehInicio = true;
				controlPointsList [controlPointsList.Length - 1].ehFinal = true;
			}
		}
	}


	/// <summary>
	/// This works on this object's own WaiPointTrem children instead of the generated ones, and it
	/// can also close the path into a loop.
	/// </summary>
	public void AtribuiNextWaypointsAgoraLegacy()
	{
		WaiPointTrem[] controlPointsList = GetComponentsInChildren<WaiPointTrem>();
		//proximo waypoint
		int contadorProximo = 0;
		int p;

		//reverse
		if (reverseOrder) {
			for (p = controlPointsList.Length -1; p > 0; p--) {
				if (!controlPointsList [p].nextWayPoint) {
					controlPointsList [p].nextWayPoint = controlPointsList [p - 1].transform;

					//se tiver set random spawners
					if (SetRandomCustomSpawners) {
						contadorProximo++;

						if(contadorProximo > DistanceBetweenCustomSpawners) {
							contadorProximo = 0;
							controlPointsList [p].isCustomSpawner = true;
						}
					}
				}
			}

			// Looping overwrites the closing link unconditionally and replaces the start and end
			// flags.
			if (loop) {
				controlPointsList [0].nextWayPoint = controlPointsList [controlPointsList.Length - 1].transform;
			} else if(SetStartEndPoints){
				controlPointsList [0].ehFinal = true;
				controlPointsList [controlPointsList.Length - 1].ehInicio = true;
			}

			//normal
		} else {
			for (p = 0; p < controlPointsList.Length - 1; p++) {
				if (!controlPointsList [p].nextWayPoint) {
					controlPointsList [p].nextWayPoint = controlPointsList [p + 1].transform;

					//se tiver set random spawners
					if (SetRandomCustomSpawners) {
						contadorProximo++;

							if(contadorProximo > DistanceBetweenCustomSpawners) {
							contadorProximo = 0;
							controlPointsList [p].isCustomSpawner = true;
						}
					}
				}
			}

			if (loop) {
				controlPointsList [controlPointsList.Length - 1].nextWayPoint = controlPointsList [0].transform;
			} else if(SetStartEndPoints){
				controlPointsList [0].ehInicio = true;
				controlPointsList [controlPointsList.Length - 1].ehFinal = true;
			}
		}
	}

}
