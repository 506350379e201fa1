using System;
using UnityEngine;

/// <summary>
/// The HUD's quest panel: is_object is set where the level has a quest, and a picked-up quest
/// object is shown by its child of the same name.
/// </summary>
[Serializable]
public class player_quest_script : MonoBehaviour
{
    public bool is_object;

    public virtual void IndicateQuestObject(string name_obj)
    {
        transform.Find(name_obj).renderer.enabled = true;
    }
}
