/*
 * Wanders a pedestrian with a NavMeshAgent. At a random period of 10 to 20 seconds it sends the
 * agent to a random point, and every 0.5 to 1.3 seconds it sets the Animator "speed" float from
 * the agent's velocity.
 */
using UnityEngine;

public class mepPedestreNavmesh : MonoBehaviour
{    
    private Animator anim;
    private UnityEngine.AI.NavMeshAgent agent;

    void Awake()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    public Vector3 RandomNavmeshLocation(float radius)
    {
        Vector3 randomDirection = Random.insideUnitSphere * radius;
        randomDirection += transform.position;
        UnityEngine.AI.NavMeshHit hit;
        Vector3 finalPosition = Vector3.zero;
        // Area mask 1 samples only NavMesh area 0; with no point within radius, Vector3.zero is
        // returned.
        if (UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }
        return finalPosition;
    }


    void Start()
    {
        InvokeRepeating("AndaAgora", 0f, Random.Range(10f, 20f));
        InvokeRepeating("ChecaAnimacao", 0f, Random.Range(0.5f, 1.3f));
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    public void ChecaAnimacao()
    {
        // A sqrMagnitude of 0.0001 means a speed of 0.01 units per second.
        bool andando = agent.velocity.sqrMagnitude >= 0.0001f;
        if (andando)
        {
            anim.SetFloat("speed", 1);
        }
        else
        {
            anim.SetFloat("speed", 0);
        }
    }

    void AndaAgora()
    {
        try
        {
            // x and z are drawn from 30 to 300 in world space, not around the pedestrian.
            agent.SetDestination(new Vector3(Random.Range(30f, 300f), transform.position.y, Random.Range(30f, 300f)));
        }
        catch
        {

        }        
        agent.isStopped = false;
        ChecaAnimacao();
    }
}
