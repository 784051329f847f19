using UnityEngine;

/// <summary>
/// Eases the map toward the player's XZ position while keeping its own height.
/// </summary>
public class MapScrolling : MonoBehaviour
{
    public Transform player; // Assign the player's transform in the Inspector
    public float scrollSpeed = 5f; // Adjust the speed at which the map catches up with the player

    void Update()
    {
        if (player != null)
        {
            // Get the player's position on the XZ plane (ignoring the Y position)
            Vector3 playerPosition = player.position;
            Vector3 targetMapPosition = new Vector3(playerPosition.x, transform.position.y, playerPosition.z);

            // Smoothly interpolate the map's position towards the player's position
            transform.position = Vector3.Lerp(transform.position, targetMapPosition, scrollSpeed * Time.deltaTime);
        }
    }
}
