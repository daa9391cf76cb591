using UnityEngine;

/// <summary>
/// The people the game loads from Resources pedsAI/, in their plainest form: what the code touches, no model.
/// </summary>
public static class PrefabsPedsAI
{
	public static GameObject Model_M_Salesman()
	{
		return new GameObject("Model_M_Salesman", typeof(Rigidbody), typeof(PedsCYVEVIASegueWayPoint));
	}
}
