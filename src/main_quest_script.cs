using System;
using UnityEngine;

/// <summary>
/// Where the quest is turned in: once no quest object is left in the level, the switches under
/// main_trigger wake up.
/// </summary>
[Serializable]
public class main_quest_script : MonoBehaviour
{
    public virtual void CheckQuestObject()
    {
        if (GameObject.FindGameObjectsWithTag("quest_object").Length == 0)
            GameObject.Find("main_trigger").BroadcastMessage("ActivateTarget", true);
    }
}
