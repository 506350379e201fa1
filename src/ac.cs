using System;
using UnityEngine;

/// <summary>
/// Finish trigger: its collider comes on when the door opens, and the player walking in ends the
/// level. update_version and last_level are the level's settings that AI_MAIN reads.
/// </summary>
[Serializable]
public class ac : MonoBehaviour
{
    public bool end_level;
    public bool update_version;
    public bool last_level;

    // Sent by main_trigger_js when the door opens.
    public virtual void On_off()
    {
        collider.enabled = !collider.enabled;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
            end_level = true;
    }
}
