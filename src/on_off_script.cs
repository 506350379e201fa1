/*
 * Toggles one switch between green on and red off when On is called, updating the shared counters
 * on the parent's main_trigger_js and asking it to recheck the door. Switches start inactive with
 * their collider off until ActivateTarget runs.
 */
using UnityEngine;

public class on_off_script : MonoBehaviour {
	
	public Color set_color;
	
	public bool fake_on;
	public bool active_object;
	public bool on;
	
	public int index;
	
	public AudioClip on_off_sound;
	public Transform main_trigger_object;
	public main_trigger_js main_trigger_script;
	public Collider this_collider;
	
	// Use this for initialization
	void  Start (){
		main_trigger_object = transform.parent;
		main_trigger_script = (main_trigger_js) main_trigger_object.gameObject.GetComponent(typeof(main_trigger_js));
		this_collider = (Collider) GetComponent(typeof(Collider));
		this_collider.enabled = false;
		}		
	
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	public virtual void  On (){
		if(active_object)
		{
			if(!on)
			{
				audio.PlayOneShot(on_off_sound);
				set_color = Color.green;
				BroadcastMessage("Set_color",set_color);
				
				on = true;
				// Fake switches only move the fake count; real ones count freely in single mode,
				// otherwise only in order, e.g. with current_index 0 only index 1 counts and
				// raises it to 1.
				if(fake_on)
					main_trigger_script.fake ++;
				else
					if(main_trigger_script.single)
						main_trigger_script.main_trigger_index ++;
					else
						if(main_trigger_script.current_index == index - 1) //index - 1: switch indices run 1, 2, 3 while current_index counts from 0
						{
							main_trigger_script.current_index ++;
							main_trigger_script.main_trigger_index ++;
						}
				
			}
			else
			{
				audio.PlayOneShot(on_off_sound);
				set_color = Color.red;
				BroadcastMessage("Set_color",set_color);
				
				on = false;
				if(fake_on)
					main_trigger_script.fake --;
				else
					if(main_trigger_script.single)
						main_trigger_script.main_trigger_index --;
					else
					{
						if(index == main_trigger_script.current_index)
						{
							main_trigger_script.current_index --;
							main_trigger_script.main_trigger_index --;
						}
						
						// Turning off an earlier switch in the sequence resets progress: with
						// switches 1, 2, 3 on and current_index 3, turning off switch 1 sets both
						// counters to 0.
						if(index < main_trigger_script.current_index)
						{
							main_trigger_script.current_index = 0;
							main_trigger_script.main_trigger_index = 0;
						}
						
					}
				on = false;
			}
			main_trigger_script.SendMessage("Check_door_open");
		}
	}
	
	
	
	public void Check_active () {
		
		if(main_trigger_script.door_open)
			{
				active_object = false;
					this_collider.enabled = false;
			}
	}
	
	public virtual void  ActivateTarget ( object look_int  ){
		this_collider.enabled = true;
		active_object = true;
				if(Boo.Lang.Runtime.RuntimeServices.ToBool(look_int)){
					
					foreach(Transform child in transform){
	
				if(child.gameObject.name == "blood_int"){	
					child.gameObject.renderer.enabled = true;
					
					}
		}
		}
		if(on)
		{
			set_color = Color.green;
			BroadcastMessage("Set_color",set_color);
		}
		
		else
		{
			set_color = Color.red;
			BroadcastMessage("Set_color",set_color);
		}
			
		// Fake switches are removed from the parent's total so only real ones must be on, and one
		// already on is added to the fake count.
		if(fake_on)
		{
			main_trigger_script.all_on_off_objects -= 1;
			if(on)
				main_trigger_script.fake ++;
		}
		
	}
}
