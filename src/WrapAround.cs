using UnityEngine;

/// <summary>
/// Teleports the object to the opposite edge once it passes ±wrapPointX or ±wrapPointZ; for
/// example, x = 15.2 becomes x = -15.
/// </summary>
public class WrapAround : MonoBehaviour
{
    public float wrapPointX = 15f;
    public float wrapPointZ = 12f;

    /// <summary>
    /// The x and z axes are handled separately, so crossing a corner wraps both in the same frame.
    /// </summary>
    private void Update()
    {
        // Check if the object went beyond the defined wrap point on the x-axis
        if (transform.position.x > wrapPointX)
        {
            // Move the object to the wrap point on the opposite side of the x-axis
            transform.position = new Vector3(-wrapPointX, transform.position.y, transform.position.z);
        }
        else if (transform.position.x < -wrapPointX)
        {
            // Move the object to the wrap point on the opposite side of the x-axis
            transform.position = new Vector3(wrapPointX, transform.position.y, transform.position.z);
        }

        // Check if the object went beyond the defined wrap point on the z-axis
        if (transform.position.z > wrapPointZ)
        {
            // Move the object to the wrap point on the opposite side of the z-axis
            transform.position = new Vector3(transform.position.x, transform.position.y, -wrapPointZ);
        }
        else if (transform.position.z < -wrapPointZ)
        {
            // Move the object to the wrap point on the opposite side of the z-axis
            transform.position = new Vector3(transform.position.x, transform.position.y, wrapPointZ);
        }
    }
}
