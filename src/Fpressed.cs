using UnityEngine;

/// <summary>
/// Toggles the vfx object on each F press, matching NPCController's follow toggle.
/// </summary>
public class Fpressed : MonoBehaviour
{
    /// <summary>
    /// Tracks its own state, so it can drift out of step with an NPC's actual mode.
    /// </summary>
    bool toggled = false;
    //vfx
    public GameObject vfx;
   
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            //toggle the vfx
            if (!toggled)
            {
                toggled = true;
                vfx.SetActive(true);
            }
            else
            {
                toggled = false;
                vfx.SetActive(false);
            }

        }
        
    }
}
