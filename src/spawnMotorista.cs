using UnityEngine;

/// <summary>Setup do spawn do motorista</summary>
public class spawnMotorista : MonoBehaviour
{
    /// <summary>
    /// If this is already assigned in the Inspector, it is used instead of loading the resource.
    /// </summary>
    public GameObject cloneAI;

    void Start()
    {
        // A resource that is not a GameObject leaves this null and the block below is skipped; a
        // missing one makes Instantiate throw.
        if(cloneAI == null)
            cloneAI = Instantiate(Resources.Load("pedsAI/Model_M_Salesman"), transform.position, Quaternion.identity) as GameObject;

        if(cloneAI != null)
        {
            // Assumes the loaded prefab has this component; without it the access throws.
            cloneAI.GetComponent<PedsCYVEVIASegueWayPoint>().tipoMovimento = 0;
            cloneAI.GetComponent<PedsCYVEVIASegueWayPoint>().tahSentado = true;
            cloneAI.transform.SetParent(transform);
            // The tag is cleared so that code searching by the prefab's tag does not pick up this
            // seated clone.
            cloneAI.tag = "Untagged";
            // Removing the Rigidbody keeps the seated driver from being simulated apart from the
            // bus it is parented to.
            Destroy(cloneAI.GetComponent<Rigidbody>());
        }

    }
}
