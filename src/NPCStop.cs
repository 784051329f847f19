/*
 * Halts the NavMeshAgent while the player is within interactionRange and resumes it once they
 * leave, checking the distance every frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCStop : MonoBehaviour
{
    public float interactionRange = 3f; // Range within which the player can interact
    private NavMeshAgent navMeshAgent;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (IsPlayerInRange())
        {
            // isStopped is checked first so the flag is written only when the range state changes.
            if (!navMeshAgent.isStopped)
            {
                StopMovement();
            }
        }
        else
        {
            if (navMeshAgent.isStopped)
            {
                ResumeMovement();
            }
        }
    }

    void StopMovement()
    {
        // Stop NPC movement
        navMeshAgent.isStopped = true;
    }

    void ResumeMovement()
    {
        // Resume NPC movement
        if (navMeshAgent.isStopped)
        {
            navMeshAgent.isStopped = false;
        }
    }

    bool IsPlayerInRange()
    {
        // Check if the player is within interaction range
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // With no object tagged Player, the NPC counts as out of range, so a stopped agent
        // resumes.
        if (player != null)
        {
            float distanceToPlayer = Vector3.Distance(player.transform.position, transform.position);
            // A player exactly 3 units away with the default range counts as in range and stops
            // the agent.
            return distanceToPlayer <= interactionRange;
        }
        return false;
    }
}
