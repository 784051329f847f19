using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Opens this character's dialogue with Q when the player is within interactionRange and no other
/// conversation is open.
/// </summary>
public class NPCInteraction : MonoBehaviour
{
    public float interactionRange = 3f; // Range within which the player can interact
    public GameObject dialogueManager;
    private bool talking = false;
    private DialogueManager _dialogueManager;
    private GameObject player;
    public AudioSource _audioSource;

    public Talking playerTalking;

    void Start()
    {
        //set dialogue manager so it was undefined before
        if (dialogueManager != null)
        {
            // Hidden at start; it is opened only by Q and later closes itself.
            dialogueManager.SetActive(false);
            _dialogueManager = dialogueManager.GetComponent<DialogueManager>();

            _audioSource = GetComponent<AudioSource>();
            if (_dialogueManager.dialogueData.laughter != null)
            {

                _audioSource.clip = _dialogueManager.dialogueData.laughter;
            }
            
        }

        player = GameObject.FindGameObjectWithTag("Player");
        playerTalking = player.GetComponent<Talking>();
    }

    void Update()
    {
        // The shared Talking flag keeps two nearby characters from opening dialogues at once.
        if (Input.GetKeyDown(KeyCode.Q) && IsPlayerInRange() && dialogueManager != null && !playerTalking.talking)
        {
            // Cleared again by DialogueManager.CloseDialogue.
            playerTalking.talking = true;
            dialogueManager.SetActive(true);
            talking = true;
            if (_audioSource.clip != null)
            {
                _audioSource.Play();
            }

        }

        //if the player walks away the dialogue manager should close and the npc should continue following
        if (talking && dialogueManager.activeSelf && !IsPlayerInRange())
        {
            _dialogueManager.CloseDialogue();
            talking = false;
        }
    }

    bool IsPlayerInRange()
    {
        // Check if the player is within interaction range
        if (player != null)
        {
            float distanceToPlayer = Vector3.Distance(player.transform.position, transform.position);
            return distanceToPlayer <= interactionRange;
        }
        return false;
    }

   
}
