/*
 * Registers this object with the Action_button on trigger entry and clears it on exit, by
 * broadcasting to Set_quest_object and Set_trigger_active.
 */
using System;
using UnityEngine;

[Serializable]
public class trigger_quest_object : MonoBehaviour
{
    public GameObject action_button;
    
	public virtual void  Start ()
	{
		this.action_button = GameObject.Find("Action_button");
    }
	//called ~every frame between rendering
	public virtual void  Update ()
	{
	}
	
	/// <summary>
	/// There is no collider filter, so any collider that enters the trigger sets the button up.
	/// </summary>
	public virtual void  OnTriggerEnter ()
	{
		
        this.action_button.BroadcastMessage("Set_quest_object",gameObject);
		this.action_button.BroadcastMessage("Set_trigger_active",true);
	}
	
	public virtual void  OnTriggerExit ()
	{
		this.action_button.BroadcastMessage("Set_quest_object",null);
		this.action_button.BroadcastMessage("Set_trigger_active",false);
	}

    public virtual void  Main ()
	{
	}
	
}
