/*
 * A weapon component that fires hitscan shots from the main camera, counts ammunition and runs
 * timed reload, select and put-away animations as coroutines. Fire batches shots by elapsed time,
 * and each shot starts a Shot coroutine for sound, raycast and hit effects. FireOneShot records
 * the frame and re-enables the component so LateUpdate can show the muzzle flash and loop the
 * firing sound, then disables itself on the first frame without a shot. Reload, Select and PutAway
 * raise flags while their animations play, and PutAway hands weapon switching to the parent's
 * Player_Fire.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MachineGun : MonoBehaviour
{
	public	 bool					shotgun;
	public	 bool					pistol;
	/// <summary>
	/// Set true only while a Reload, PutAway or Select coroutine is waiting on its animation.
	/// </summary>
	public	 bool					is_reload	= false;
	public	 bool					putaway		= false;
	public   bool					select		= false; 
	public	 float					range		= 10.0f;
	public	 float					fireRate	= 0.05f;
	public   float					damage_zombie	= 5.0f;
	public   int					bulletsPerClip	= 40;
	public   int					bulletsLeft;
	public	 int					clips			= 20;
	public	 int					max_clips		= 15;
	private  ParticleEmitter		hitParticles;
	public	 Renderer				muzzleFlash;
	/// <summary>
	/// Time of the next allowed shot; Fire advances it by fireRate per shot.
	/// </summary>
	private  float					nextFireTime;	
	/// <summary>
	/// Frame of the most recent shot, compared against Time.frameCount in LateUpdate.
	/// </summary>
	private  int					m_LastFrameShot = -1;
	public	 GameObject 			sparks;
	public	 AudioClip				fire;
	public	 AudioClip				cock;
	public	 AudioClip				reload;
	public	 AudioClip				dry_fire;
	public	 AudioClip				wall_ric;
	public	 AudioClip				barrel_ric;
	public	 GameObject				blood;
	public	 Transform				parent_object;
	public	 Player_Fire			parent_object_script;
	
	public virtual void Start ()
	{
		SetWeapon();
		// Runs after SetWeapon, so the zero bulletsLeft set there is replaced by a full clip.
		bulletsLeft = bulletsPerClip;
		parent_object = transform.parent;
		parent_object_script = (Player_Fire) parent_object.gameObject.GetComponent(typeof(Player_Fire));	
		
		// Disable the particle system since it is too expensive
	
	    hitParticles = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
	    if (hitParticles)
	        hitParticles.emit = false;
	}
	
	public virtual void LateUpdate ()
	{
	    if (muzzleFlash)
		{
		    // We shot this frame, enable the muzzle flash
		    if (m_LastFrameShot == Time.frameCount)
		    {
		        muzzleFlash.enabled = true;
				
				// Start shooting sound
				if (audio && !audio.isPlaying)
				{
				    audio.Play();
					audio.loop = true;
				}			
		    }
		    else
		    {
		        // We didn't, disable the muzzle flash
		        muzzleFlash.enabled = false;
				// Turning the component off stops LateUpdate until FireOneShot sets enabled again.
				this.enabled = false;
				
				// Stop shooting sound
				if (audio)
					audio.loop = false;
		    }
		}
	}
	
	public virtual void Fire()
	{
		if (bulletsLeft == 0) return;
		// After a pause the schedule is pulled back to one frame ago, so at most one frame's worth
		// of shots fires. With deltaTime 0.25 and fireRate 0.1, shots fall at t-0.25, t-0.15 and
		// t-0.05: three shots.
		if(Time.time - fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;
		while ( nextFireTime < Time.time && bulletsLeft != 0) 
		{ 
			FireOneShot(); 
			nextFireTime += fireRate; 
		}
	}
	
	public virtual void FireOneShot()
	{
		StartCoroutine(Shot());
		bulletsLeft--;
		m_LastFrameShot = Time.frameCount;
		this.enabled = true;
		if(bulletsLeft == 0)
		{
			// A pistol always queues a reload; other weapons only do so while clips remain.
			if(pistol)
				StartCoroutine(Reload());
			else if (clips != 0)
				StartCoroutine(Reload());
		}
	}
	
	public virtual IEnumerator Reload()
	{
		// Lets the last fire animation finish before the reload starts.
		yield return new WaitForSeconds(animation["fire"].length);
		
		if(!shotgun)
		{
			is_reload = true;
			audio.PlayOneShot(reload);
			animation.PlayQueued("reload",QueueMode.PlayNow);
			yield return new WaitForSeconds(animation["reload"].length);
			// With no clips left the animation still plays but bulletsLeft stays at zero.
			if(clips > 0)
			{
				if(!pistol)
				{
					clips--;
					bulletsLeft = bulletsPerClip;
				}
				else
				{
					// Pistol reloads do not spend a clip.
					bulletsLeft = bulletsPerClip;
				}
			}
			is_reload = false;
		}
		else
		{
			is_reload = true;
			// Plays the reload animation and dry_fire sound four times before cocking.
			for (int i = 0; i < 4; i++)
			{
				animation.PlayQueued("reload",QueueMode.PlayNow);
				audio.PlayOneShot(dry_fire);
				yield return new WaitForSeconds(animation["reload"].length);
			}
			animation.PlayQueued("cock",QueueMode.PlayNow);
			audio.PlayOneShot(cock);
			yield return new WaitForSeconds(animation["cock"].length);
			
			if(clips > 0)
			{
				// Subtracts a whole clip's bullet count from clips, for example 16 becomes 12 when
				// bulletsPerClip is 4.
				clips -= bulletsPerClip;
				bulletsLeft = bulletsPerClip;
			}
			is_reload = false;
		}
	}
	
	public virtual IEnumerator Select()
	{
		select = true;
		audio.PlayOneShot(cock);
		animation.PlayQueued("select",QueueMode.PlayNow);
		yield return new WaitForSeconds(animation["select"].length);
		select = false;
	}
	
	public virtual IEnumerator PutAway()
	{
		// With weapon 0 selected, the switch happens at once with no put-away animation.
		if(parent_object_script.current_weapon == 0)
		{
			parent_object_script.current_weapon = parent_object_script.current_weapon +1;
			// Weapon indices cycle 1, 2, 3 and wrap from 4 back to 1.
			if(parent_object_script.current_weapon == 4)
				parent_object_script.current_weapon = 1;
			parent_object_script.SelectWeapon(parent_object_script.current_weapon);
		}
		else 
		{
			putaway = true;
			animation.PlayQueued("putaway",QueueMode.PlayNow);
			yield return new WaitForSeconds(animation["putaway"].length);
			parent_object_script.current_weapon = parent_object_script.current_weapon +1;
			if(parent_object_script.current_weapon == 4)
				parent_object_script.current_weapon = 1;
			parent_object_script.SelectWeapon(parent_object_script.current_weapon);
			putaway = false;
		}
	}
	
	public virtual int GetBulletsLeft()
	{
		return bulletsLeft;
	}
	
	public virtual IEnumerator Shot()
	{
		audio.PlayOneShot(fire);
		animation.PlayQueued("fire",QueueMode.PlayNow);
		
        RaycastHit hit = new RaycastHit();
	    // The ray starts at the main camera and follows its forward axis, not the gun's.
	    if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.TransformDirection(Vector3.forward),out hit, range))
		{
	        if (hit.rigidbody)
	            hit.rigidbody.AddForce(transform.forward * UnityEngine.Random.Range(100, 150));
			if(hit.collider.gameObject.tag == "zombie")
			{
	    		Instantiate(blood,hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
				hit.collider.SendMessageUpwards("ApplyDamage", damage_zombie, SendMessageOptions.DontRequireReceiver);				
			}
			else
			{
				if(hit.collider.gameObject.tag == "head")
				{
		    		Instantiate(blood,hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));	
					// A head hit applies one hundred times the normal damage.
					hit.collider.SendMessageUpwards("ApplyDamage", damage_zombie*100, SendMessageOptions.DontRequireReceiver);
				}
				if(hit.collider.gameObject.tag == "barrel")
				{
					// The ricochet sound and sparks come 0.1 seconds after the shot.
					yield return new WaitForSeconds(0.1f);
					audio.PlayOneShot(barrel_ric);
					Instantiate(sparks,hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
				}
				if(hit.collider.gameObject.tag == "wall")
				{
					yield return new WaitForSeconds(0.1f);
					audio.PlayOneShot(wall_ric);
					Instantiate(sparks,hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
				}
			}
	    }
	
		if(shotgun)
		{
			// The shotgun plays its cock sound 0.4 seconds after each shot.
			yield return new WaitForSeconds(0.4f);
			audio.PlayOneShot(cock);
		}		
	}
	
	public virtual void SetWeapon()
	{
		// Stats are chosen by the GameObject's name; any other name keeps the Inspector values.
		if(transform.gameObject.name == "1_pistol")
		{
			range = 9.0f;
			fireRate = 0.4f;
			// The integer overload of Random.Range gives whole-number damage from 15 to 29.
			damage_zombie = UnityEngine.Random.Range (15, 30);
			bulletsPerClip = 10;
			bulletsLeft = 0;
			clips = 1;
			max_clips = 1;
		}
		if(transform.gameObject.name == "ingram_full")
		{
			range = 8.0f;
			fireRate = 0.1f;
			damage_zombie = UnityEngine.Random.Range (10, 25);
			bulletsPerClip = 30;
			bulletsLeft = 0;
			clips = 5;
			max_clips = 5;
		}
		if(transform.gameObject.name == "shortgun")
		{
			range = 4;
			fireRate = 1.4f;
			damage_zombie = 100;
			bulletsPerClip = 4;
			bulletsLeft = 0;
			clips = 16;
			max_clips = 16;
		}
	}
}
