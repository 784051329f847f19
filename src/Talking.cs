using UnityEngine;

/// <summary>
/// Shared flag on the player that allows only one open dialogue at a time.
/// </summary>
public class Talking : MonoBehaviour
{
    //TO check if player is talking
    public bool talking = false;
}
