using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the name from dialogueData once at start; later changes to the asset are not reflected.
/// </summary>
public class DisplayName : MonoBehaviour
{
    public Text legacyTextComponent;
    public DialogueData dialogueData;


    void Start()
    {
        // Call the method to display the name when the script starts
        DisplayCharacterName();
    }

    void DisplayCharacterName()
    {
        // Check if the DialogueData is assigned
        if (dialogueData != null)
        {
            // Set the name in the Text component
            legacyTextComponent.text = dialogueData.name;
        }
        else
        {
            Debug.LogError("DialogueData is not assigned.");
        }
    }


}
