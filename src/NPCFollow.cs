using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Follows the player while within followDistance and reports follow start and stop to the player's
/// Matching component.
/// </summary>
public class NPCFollow : MonoBehaviour
{
    public float followDistance = 5f; // Distance at which the follower NPC starts following
    private NavMeshAgent navMeshAgent;
    private Transform player;
    public bool following = false;
    private Matching _matching;

    //id for this NPC
    public int id;

    public bool matched = false;
    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        _matching = player.GetComponent<Matching>();
    }

    void Update()
    {
        if (IsPlayerInRange())
        {
            navMeshAgent.SetDestination(PlayerPosition());
            if (!following)
            {
                // Subscribes only on the transition into range, so Matching checks for a pair once
                // per approach. The id is 1-based here, while Matching indexes from 0.
                _matching.subscribeFollow(id-1);
            }
            following = true;
        }
        else
        {
            //stop following
            following = false;
            // Runs every frame while out of range, so unsubscribing has to stay harmless when
            // repeated.
            _matching.unsubscribeFollow(id-1);
        }
    }

    // Switched to wandering: stop counting as a follower, so a later follow subscribes afresh.
    void OnDisable()
    {
        if (following)
        {
            following = false;
            _matching.unsubscribeFollow(id-1);
        }
    }

    bool IsPlayerInRange()
    {
        float distanceToPlayer = Vector3.Distance(transform.position, PlayerPosition());
        return distanceToPlayer <= followDistance;
    }
    
    Vector3 PlayerPosition()
    {
        return player.position;
    }

}
