/*
 * Counts the powbox children at start and opens a door once all real ones are on; each child's
 * on_off_script adjusts the counters here and then calls Check_door_open.
 */
using UnityEngine;

public class main_trigger_js : MonoBehaviour {
	
public int fake;
public bool single = true;
	
	public int all_on_off_objects;
	public int main_trigger_index;
	public bool door_open;
	public Transform trigger_finish;
	public int current_index;
	
	
	public AudioClip open_door_sound;
	
		// Use this for initialization
	void  Start (){
		foreach(Transform child in transform){
		
			if(child.tag == "powbox")
				all_on_off_objects ++;
				
		}
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	public virtual void  Check_door_open (){
		if(door_open)
			return ;
		
		// Any fake switch left on keeps the door shut even with all real ones on; once open, the
		// early return above keeps it open.
		if(main_trigger_index == all_on_off_objects)
			if(fake > 0)
				door_open = false;
			else
				door_open = true;
		
		
		if(door_open)
		{
			trigger_finish.gameObject.SendMessageUpwards("On_off",SendMessageOptions.DontRequireReceiver);
			audio.PlayOneShot(open_door_sound);
			
			foreach(Transform child in transform){
		
				if(child.tag == "powbox"){
					var trig = (on_off_script) child.gameObject.GetComponent(typeof(on_off_script));
					trig.active_object = false;
					trig.this_collider.enabled = false;
				}
			}
			
		}
		
	}
}
