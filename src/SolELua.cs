using UnityEngine;

/// <summary>
/// Turns the object around the world origin on the X axis.
/// </summary>
public class SolELua : MonoBehaviour {


	private bool rodarSolELua;

	void AlteraSolELua(){

		// Nothing sets this flag, so it stays false and the rotation does not run.
		if(rodarSolELua){
			// 100 degrees per second, so one full circle takes 3.6 seconds.
			transform.RotateAround(Vector3.zero, Vector3.right, 100f * Time.deltaTime);
		}
	}
}
