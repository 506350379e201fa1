/*
 * Shows an on-screen touch button while the player is inside a trigger and acts on the object that
 * trigger registered. trigger_quest_object fills check_object and in_trigger through
 * Set_quest_object and Set_trigger_active on entry and clears them on exit. Update picks the
 * action from check_object's tag or name: powbox sends On, main_quest sends CheckQuestObject, and
 * a quest_object is destroyed and its name reported to player_quest_object; the last two run only
 * while player_quest_script reports is_object.
 */
using System;
using UnityEngine;

[Serializable]
public class action_button : MonoBehaviour
{
    public bool button_active;
	public GUITexture button_texture;
	
	public GameObject player_quest_object;
    public player_quest_script player_quest_script_this;
	public GameObject check_object;
	
	public bool in_trigger;

	public virtual void  Start ()
	{
		button_active=false;
		button_texture = (GUITexture) GetComponent(typeof(GUITexture));
		
		player_quest_object  = GameObject.Find("player_quest_object");
		player_quest_script_this = (player_quest_script) player_quest_object.GetComponent(typeof(player_quest_script));
	}
	
	
	public virtual void  OnGUI ()
	{
		
	}
	
	public virtual void  Update ()
	{

		
		// Outside any trigger the button is hidden, and check_object may be null then.
		if(!in_trigger)
		{
			button_texture.enabled=false;
		}
        else
        {
            //check in trigger what object?
            if (check_object.gameObject.tag == "powbox")
            {
                button_texture.enabled = true;

                foreach (Touch touch in Input.touches)

                {


                    // Only a touch that begins on the button counts, so holding a finger down acts
                    // once.
                    if (touch.phase == TouchPhase.Began && this.button_texture.HitTest(touch.position))
                    {
                        check_object.BroadcastMessage("On");
                        GameObject main_trigger_this = GameObject.Find("main_trigger");
                        main_trigger_js main_script_this = (main_trigger_js)main_trigger_this.GetComponent(typeof(main_trigger_js));

                        // The trigger is cleared only once main_trigger reports the door open;
                        // otherwise the button stays up for another press.
                        if (main_script_this.door_open)
                        {
                            Set_trigger_active(false);
                            Set_quest_object(null); //null means = noaction
                            return; // check_object is null now, as after "main_quest" below
                        }
                    }


                }
            }  //powbox


            if (player_quest_script_this.is_object)
            {
                if (check_object.gameObject.name == "main_quest")
                {
                    button_texture.enabled = true;

                    if (Input.touchCount > 0)
                    {

                        foreach (Touch touch in Input.touches)
                        {
                            if (touch.phase == TouchPhase.Began && this.button_texture.HitTest(touch.position))
                            {
                                check_object.BroadcastMessage("CheckQuestObject");

                                Set_trigger_active(false);
                                Set_quest_object(null); //null means = noaction
                            }
                        }  //for all touches
                    }
                    // Returning here keeps a main_quest object from also being checked against the
                    // quest_object tag below.
                    return;
                } //main_quest


                if (check_object.gameObject.tag == "quest_object")
                {
                    button_texture.enabled = true;

                    foreach (Touch touch in Input.touches)

                    {
                        if (touch.phase == TouchPhase.Began && this.button_texture.HitTest(touch.position))
                        {
                            // Destroy is deferred to the end of the frame, so the name can still
                            // be read on the next line.
                            Destroy(check_object.gameObject);
                            string name_obj = check_object.gameObject.name;
                            player_quest_object.BroadcastMessage("IndicateQuestObject", name_obj);

                            Set_trigger_active(false);
                            Set_quest_object(null); //null means = noaction
                        }
                    }
                }  //quest_object
            }

        }//else
    }
	
	public virtual void  Set_quest_object ( GameObject check_object_1  )
	{
		check_object=check_object_1;
	}
	
	public virtual void  Set_trigger_active ( bool check_active  )
	{
		
		if(check_active)
		{
			in_trigger=true;
		}
		else
		{in_trigger=false;}
		
	}

    public virtual void  Main ()
	{
	}
	
}
