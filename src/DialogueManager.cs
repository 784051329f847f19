using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Runs one conversation. Laugh advances when the line is likeable, do-nothing advances when it is
/// not, and the wrong choice ends the dialogue.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public Text dialogueText; // Reference to the UI Text component
    public Button laughButton; // Reference to the laugh button
    public Button doNothingButton; // Reference to the do nothing button
    public Button continueButton; // Reference to the continue button
    public DialogueData dialogueData; // Reference to the dialogue data

    private int currentLineIndex = 0; // Index to track the current line of dialogue

    private bool finished = false; // Flag to track if the dialogue is finished

    private NPCInteraction _npcInteraction;

    //Displayed name
    public Text name;

    public GameObject matchVFX;
    void Start()
    {
        // Use the assigned dialogue data if it has lines
        if (dialogueData != null && dialogueData.dialogueLines.Length > 0)
        {
            // Copy the dialogue lines from the DialogueData script
            dialogueData.dialogueLines.CopyTo(dialogueData.dialogueLines, 0);
        }
        else
        {
            // Create a new DialogueData instance and assign it
            dialogueData = ScriptableObject.CreateInstance<DialogueData>();
            // The fallback asset has no likes and no matches, so every choice ends the dialogue
            // and no pairing can happen.
            dialogueData.dialogueLines = new string[9];
            dialogueData.dialogueLikes = new bool[0];
        }

        // Expects the NPC root two levels above this object; match() looks it up the same way.
        _npcInteraction = gameObject.transform.parent.parent.gameObject.GetComponent<NPCInteraction>();

        // Add listeners
        laughButton.onClick.AddListener(OnlaughButtonClick);
        doNothingButton.onClick.AddListener(OndoNothingButtonClick);
        continueButton.onClick.AddListener(OnContinueButtonClick);
        // Display initial dialogue line
        DisplayCurrentLine();
        // Starts in continue-only mode, showing the line under the "me" name.
        DisableButtons();
    }

    void DisplayCurrentLine()
    {
        // Display the current line of dialogue
        if (currentLineIndex < dialogueData.dialogueLines.Length)
        {
            dialogueText.text = dialogueData.dialogueLines[currentLineIndex];
        }
    }

    void EnableButtons()
    {
        // Enables buttons
        laughButton.gameObject.SetActive(true);
        doNothingButton.gameObject.SetActive(true);
        continueButton.gameObject.SetActive(false);

        //Display correct Name
        name.text = dialogueData.name;

    }

    void DisableButtons()
    {
        // Disable buttons and enables continue button
        laughButton.gameObject.SetActive(false);
        doNothingButton.gameObject.SetActive(false);
        continueButton.gameObject.SetActive(true);

        // Change names
        if (finished)
        {
            name.text = dialogueData.name;

            //change continue button name to finish
            continueButton.gameObject.transform.GetChild(1).gameObject.SetActive(false);
            continueButton.gameObject.transform.GetChild(2).gameObject.SetActive(true);


        }
        else
        {
            // An unfinished exchange shows the player's name until continue brings up the next
            // line.
            name.text = "me";
        }
    }


    void OnlaughButtonClick()
    {
        // Check if the laugh button is enabled for the current line
        if (currentLineIndex < dialogueData.dialogueLikes.Length && dialogueData.dialogueLikes[currentLineIndex])
        {
            if (currentLineIndex < dialogueData.dialogueLines.Length - 1)
            {
                // If there are more lines, move to the next line on step forward
                currentLineIndex++;
                DisplayCurrentLine();
            }
            else
            {
                // Reached the end of dialogue, display success message
                finished = true;
                dialogueText.text = dialogueData.didLaugh;

            }
        }
        else
        {
            // Laughing at a line that is not likeable still shows didLaugh and ends the dialogue.
            finished = true;
            dialogueText.text = dialogueData.didLaugh;
        }
        // The laugh sound plays on every laugh click, whether or not the choice was correct.
        laughterSource.clip = laughterClips[Random.Range(0, laughterClips.Length)];
        laughterSource.Play();
        DisableButtons();
    }

    void OndoNothingButtonClick()
    {
        // Check if the do nothing button is enabled for the current line
        if (currentLineIndex < dialogueData.dialogueLikes.Length && !dialogueData.dialogueLikes[currentLineIndex])
        {
            if (currentLineIndex < dialogueData.dialogueLines.Length - 1)
            {
                // If there are more lines, move to the next line
                currentLineIndex++;
                DisplayCurrentLine();
            }
            else
            {
                // Reached the end of dialogue, display failure message
                finished = true;
                dialogueText.text = dialogueData.didntLaugh;
            }
        }
        else
        {
            finished = true;
            dialogueText.text = dialogueData.didntLaugh;
        }
        DisableButtons();
    }

    void OnContinueButtonClick()
    {

        // Being on the last line closes the dialogue here, even if no choice was made.
        if (finished || currentLineIndex == dialogueData.dialogueLines.Length - 1)
        {
            // Dialogue is over, close the dialogue manager
            CloseDialogue();
            return;
        }



        // Continue to the next line of dialogue
        if (currentLineIndex < dialogueData.dialogueLines.Length - 1)
        {
            currentLineIndex++;
            DisplayCurrentLine();
            EnableButtons();
        }


    }

    /// <summary>
    /// Resets to line 0 so the next opening starts fresh.
    /// </summary>
    public void CloseDialogue()
    {
        currentLineIndex = 0;
        finished = false;
        DisplayCurrentLine();
        DisableButtons();
        _npcInteraction.playerTalking.talking = false;
        _npcInteraction._audioSource.Stop();
        // Deactivating the object must come last, after all resets and the shared flag release.

        //resets continue button name
        continueButton.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        continueButton.gameObject.transform.GetChild(2).gameObject.SetActive(false);

        // last: disable the dialogue manager
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Freezes the character for good by disabling every movement and control component along with
    /// its NavMeshAgent.
    /// </summary>
    public void match()
    {
        //show vfx
        matchVFX.SetActive(true);
        //npc is matched, stop all movement
        _npcInteraction = gameObject.transform.parent.parent.gameObject.GetComponent<NPCInteraction>();
        _npcInteraction.gameObject.GetComponent<NPCMovement>().enabled = false;
        _npcInteraction.gameObject.GetComponent<NPCStop>().enabled = false;
        _npcInteraction.gameObject.GetComponent<WrapAround>().enabled = false;
        _npcInteraction.gameObject.GetComponent<NPCFollow>().enabled = false;
        _npcInteraction.gameObject.GetComponent<NPCController>().enabled = false;
        _npcInteraction.gameObject.GetComponent<NavMeshAgent>().enabled = false;


    }


    //SFX
    public AudioSource laughterSource;
    public AudioClip[] laughterClips;
}
