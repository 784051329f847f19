using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/DialogueData", order = 1)]
public class DialogueData : ScriptableObject
{
    //the sucessful laugh audio clip
    public AudioClip laughter;
    public string didntLaugh;
    public string didLaugh;

    //name and id
    public string name;
    public int id;
    /// <summary>
    /// dialogueLikes is indexed in parallel with dialogueLines, so the two arrays should stay the
    /// same length.
    /// </summary>
    [TextArea(3, 10)] public string[] dialogueLines = new string[9]; //holds array of dialogue lines with a default of 9 lines
    public bool[] dialogueLikes = new bool[9]; //holds array of booleans for each dialogue line, if true, the player can laugh, else the player can not laugh
    
    //array containing whether or not the character can match with another character, by id, at that index.
    public bool[] matches = new bool[20];
}
