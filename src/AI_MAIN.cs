/*
 * Runs the level: it spawns zombies through randomly picked spawner objects, draws the life, pause
 * or death label, handles player death, and moves on when the level ends. Start caches the
 * player's AnimationController_1, the spawner list and the trigger_finish component, which Update
 * and OnGUI then read every frame. Each AI_script lowers zombie when its zombie dies and reads
 * player_die to stop attacking, so this object holds the shared count and death flag.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_MAIN : MonoBehaviour
{
   /// <summary>
   /// Surv_mode spawns only while zombie is below this cap.
   /// </summary>
   public int max_zombie=4;
    public int zombie;
    public GameObject joystick_object;
    public AnimationController_1 script_gun;
    public GUISkin helth_skin;
    public GUISkin menu_skin;
	
	public GameObject[]  inst_objects;
	public GameObject instantZombie;
	public float rate;
    public float next;

    public GameObject main_camera_object;
    public PauseMenu pause_script;

    public GameObject trigger_finish_object;
    public ac trigger_finish_script;
	/// <summary>
	/// Last spawner used, compared by reference so the same spawner is not used twice in a row.
	/// </summary>
	public System.Object old_object;

    public int bullet_info;
    public int ammo_info;

    public bool player_die;
   
    
    
	public virtual void  Start ()
	{
		joystick_object = GameObject.Find("Player");
        script_gun = (AnimationController_1) joystick_object.GetComponent(typeof(AnimationController_1));

        main_camera_object = GameObject.Find("Main Camera");
        pause_script = (PauseMenu) main_camera_object.GetComponent(typeof(PauseMenu));
        
        inst_objects  =GameObject.FindGameObjectsWithTag("instantZombie");
        
        trigger_finish_object = GameObject.Find("trigger_finish");
        trigger_finish_script = (ac) trigger_finish_object.GetComponent(typeof(ac));

       

    }
    
    
    
    public virtual void  OnGUI ()
	{
		GUI.skin = helth_skin;
		// A timeScale of zero counts as paused; otherwise the label shows remaining life, or the
		// death text at zero or below.
		if(Time.timeScale==0)
		GUI.Label(new Rect((Screen.width / 2) - 200, 10, 400, 100), "pause" );
		else
		if(script_gun.life>0)
        GUI.Label(new Rect((Screen.width / 2) - 100, 10, 200, 100), ""+script_gun.life );
		else
		GUI.Label(new Rect((Screen.width / 2) - 200, 10, 400, 100), "you  dead"); 
		
		GUI.skin = menu_skin;
		// While life is at or below zero this block runs on each OnGUI call, disabling my_MSP,
		// removing objects found by name and drawing the replay, menu and quit buttons.
		if(script_gun.life<=0)
		{
			joystick_object.gameObject.BroadcastMessage("Flash_blood_end",SendMessageOptions.DontRequireReceiver);
            
			player_die=true;

            my_MSP my_MSP_script = (my_MSP) joystick_object.GetComponent(typeof(my_MSP));
            my_MSP_script.enabled = false;
			
			GameObject weapon_dest = GameObject.Find("WEAPON");
            GameObject weapon_camera_dest = GameObject.Find("weapon_camera");
            GameObject fire_dest = GameObject.Find("Fire");

            Destroy(weapon_dest);
            Destroy(weapon_camera_dest);
            Destroy(fire_dest);
			
			GUI.skin = menu_skin;
			 if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 60, 200, 60),"replay"))
               Application.LoadLevel(Application.loadedLevel);
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 60),"main menu"))
               Application.LoadLevel("menu");
			if(GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2+60, 200, 60),"quit"))
               Application.Quit();
		}
	}
    
    
    
    public virtual void  Update ()
	{
        if (trigger_finish_script.end_level)
        {
            if (trigger_finish_script.update_version)
            {
                Application.LoadLevel("menu");
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiegame");
            }
            else
            {
                if (trigger_finish_script.last_level)
                    Application.LoadLevel("menu");
                else
                {
                    // Example: a saved level of 3 becomes 4 before load_level is loaded.
                    int loadlevel = PlayerPrefs.GetInt("level");
                    loadlevel++;
                    PlayerPrefs.SetInt("level", loadlevel);
                    Application.LoadLevel("load_level");
                }
            }
        }
        else
		Surv_mode();

	}
    
    
    public virtual void  Surv_mode ()
	{
		if (zombie < max_zombie)
           if (Time.time > next)
		{
			// Integer Random.Range excludes its maximum, so rate is always 1 second.
			rate = UnityEngine.Random.Range(1,2);
			next = Time.time + rate;
			
			int rndMinion = UnityEngine.Random.Range(0, inst_objects.Length);
		   instantZombie = inst_objects[rndMinion];

            // A repeat pick skips this spawn, but next has already moved on, so the next try waits
            // another second.
            if (instantZombie == old_object) return;
            old_object = instantZombie;

		   instantZombie.SendMessageUpwards("InstantZombie", SendMessageOptions.DontRequireReceiver);

           zombie++;
           
        }
		
	}
    
    
    
    public virtual void  Main ()
	{
	}
	
}
