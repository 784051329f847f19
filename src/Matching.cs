using UnityEngine;

/// <summary>
/// Pairs followers: when a character starts following while a compatible one is already following,
/// both are matched.
/// </summary>
public class Matching : MonoBehaviour
{
    //all the Characters
    public DialogueManager[] Characters;

    void Start()
    {
        //all the followers are false at the start
        for (int i = 0; i < following.Length; i++)
        {
            following[i] = false;
        }
    }
    /// <summary>
    /// Indexed by 0-based character id; the size of 20 matches DialogueData.matches and must cover
    /// every id in Characters.
    /// </summary>
    public bool[] following = new bool[20];

    //each follower that is matched will subscribe to this list, and if one matches with another follower, the two are matched
    public void subscribeFollow(int id)
    {
        //get the array of matches for the current character
        bool[] matchesForCurrent = Characters[id].dialogueData.matches;
        // Set before the scan, though the i != id check keeps a character from matching itself.
        following[id] = true;
        //loop this array for trues
        for (int i = 0; i < matchesForCurrent.Length; i++)
        {
            //if the value is true and the id is not the same, and the not matched follower is in the following list, then we have a match
            if (matchesForCurrent[i] && i != id && following[i])
            {
                Characters[id].match();
                Characters[i].match();

                Debug.Log("Matched" + Characters[id].dialogueData.name + "and" + Characters[i].dialogueData.name);
                //unsubscribe the two characters
                following[id] = false;
                following[i] = false;
                break;
            }
        }
    }
    public void unsubscribeFollow(int id)
    {
        following[id] = false;
    }

   
}
