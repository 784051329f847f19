/*
 * Switches an NPC between wandering and following the player on each F press, using the wandering
 * component's enabled flag as the current mode; stopping near the player is switched on at start
 * and left on.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCController : MonoBehaviour
{
    private NavMeshAgent navMeshAgent;
    private NPCMovement npcWanderScript;
    private NPCFollow npcFollowScript;
    private NPCStop npcStopScript;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        npcWanderScript = GetComponent<NPCMovement>();
        npcFollowScript = GetComponent<NPCFollow>();
        npcStopScript = GetComponent<NPCStop>();

        EnableWander();
        EnableStop();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            // Wander on means wander mode, so follow is chosen; any other state, including both
            // off, goes back to wander.
            if (npcWanderScript.enabled)
            {
                EnableFollow();
            }
            else
            {
                EnableWander();
            }
        }
    }

    void EnableWander()
    {
        npcWanderScript.enabled = true;
        npcFollowScript.enabled = false;
    }

    void EnableFollow()
    {
        npcWanderScript.enabled = false;
        npcFollowScript.enabled = true;
    }

    void EnableStop()
    {
        npcStopScript.enabled = true;
    }
}
