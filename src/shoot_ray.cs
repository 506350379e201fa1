/*
 * Turns each new screen touch into a raycast from the main camera and acts on what it hits:
 * refilling ammo, switching weapons or running menu buttons by object name.
 */
using UnityEngine;

public class shoot_ray : MonoBehaviour {
	
	
	public float distance ;
public AudioClip ammo_sound ;
	public GameObject weapon_indicator ;
	
	// Use this for initialization
	public virtual void Start () {
		weapon_indicator = GameObject.FindWithTag("weapon_indicator");
	}
	
	// Update is called once per frame
	public  void Update () {
		Shoot_ray();
	     }
	
	public virtual void Shoot_ray () {
		// While time is stopped, as after the help button sets timeScale to 0, no touches are
		// handled here.
		if(Time.timeScale != 0){
			foreach(Touch touch in Input.touches)
			    if(touch.phase == TouchPhase.Began){
			Ray ray = Camera.main.ScreenPointToRay (touch.position);
			RaycastHit hit= new RaycastHit();
			if(Physics.Raycast( ray, out hit)){
				if(hit.collider.gameObject.tag =="ammo"){
					GameObject Gun = GameObject.FindWithTag("gun");
				var machine = (MachineGun) Gun.GetComponent(typeof(MachineGun));
					distance = Vector3.Distance(hit.transform.position, Camera.main.transform.position);
					// Ammo pickups only work within 3 units of the camera; clips refill to
					// max_clips and a reload starts if the magazine is empty.
					if(distance <= 3){
					audio.PlayOneShot(ammo_sound );
						machine.clips = machine.max_clips ;
						if(machine.bulletsLeft ==0 && machine.clips != 0)
						machine.StartCoroutine_Auto(machine.Reload());
						
					}
				
				
				}	
			
				if(hit.collider.gameObject == weapon_indicator)
				{
						GameObject weapon = GameObject.Find("WEAPON");
						weapon.BroadcastMessage("GetWeaponMobile");
					
				}
				if(hit.collider.gameObject.name == "newgame"){
					PlayerPrefs.SetInt("level" , 1); 
					Application.LoadLevel("load_level");
				}
				
				if(hit.collider.gameObject.name == "help"){
					Time.timeScale = 0 ;
					
				}
				if(hit.collider.gameObject.name == "resume"){
					// GetInt returns 0 for a missing key, so a first resume falls back to level 1.
					int level = 	PlayerPrefs.GetInt("level");
					if(level > 1)
					Application.LoadLevel("load_level");
					else{
						PlayerPrefs.SetInt("level" , 1); 
						Application.LoadLevel("load_level");
					}
				}
				if(hit.collider.gameObject.name == "quit")
					Application.Quit();
				
				
				
			}
			}}
		}
}
