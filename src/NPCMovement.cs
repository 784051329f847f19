using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Picks a new random NavMesh point within wanderRadius once the agent has arrived and wanderTimer
/// seconds have passed.
/// </summary>
public class NPCMovement : MonoBehaviour
{
    public float wanderRadius = 10f;  // Adjust this value to control how far the NPC wanders
    public float wanderTimer = 5f;    // Adjust this value to control how often the NPC changes its destination

    private NavMeshAgent navMeshAgent;
    private float timer;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        timer = wanderTimer;
        Wander();
    }

    void Update()
    {
        // Check if the NPC has reached its destination
        if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance < 0.5f)
        {
            // The countdown runs only while the agent is at its goal, so the wait starts on
            // arrival rather than on departure.
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                Wander();
                timer = wanderTimer;
            }
        }
    }

    void Wander()
    {
        // Generate a random position within the wander radius
        Vector3 randomDirection = Random.insideUnitSphere * wanderRadius;
        randomDirection += transform.position;

        NavMeshHit hit;
        // The return value is ignored; if no NavMesh point lies within wanderRadius, hit.position
        // is used as it comes.
        NavMesh.SamplePosition(randomDirection, out hit, wanderRadius, NavMesh.AllAreas);

        // Set the NPC's destination to the random position
        navMeshAgent.SetDestination(hit.position);
    }
}
