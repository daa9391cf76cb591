using UnityEngine;

namespace Clu
{
	/// <summary>
	/// Marks one cluster made by Clustering.
	/// </summary>
	public class ClusteredItem : MonoBehaviour
	{
	}
}
