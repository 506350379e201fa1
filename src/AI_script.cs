/*
 * Drives one zombie: it picks a random gait, plays an opening crawl and an optional stand phase,
 * then chases the player through AIFollow and attacks in range. Start is a coroutine, so crawl and
 * stand stay true during its waits and Update holds off Move until they clear. ApplyDamage lowers
 * life and clears alive at zero, after which the next Update lowers AI_MAIN's zombie count,
 * destroys this object and spawns a corpse posed like it by CopyTransformsRecurse.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AI_script : MonoBehaviour
{
    public bool crawl=true;
    public bool stand;
    public bool run;
    public int walk_anim=1;

    public GameObject target_object;
    public AIFollow ai_follow_script;
    public Transform die_zombie;

    public bool alive=true;

    public float life=3;
    public float attack_distance=1.5f;
    public int damage_player=1;
    public int k_damage=1;

    public bool aggressive;

    public float distance;

    public AudioClip[] zombie_hit;
    public AudioClip[] run_audio;
    public AudioClip[] walk_audio;

    public GameObject ai_main;
    public AI_MAIN ai_main_script;

    private int seconds = 0;
    private int savedTime;


    public float rate;
    public float next;

    public float attackRate;
    private float nextFireTime;
    private int m_LastFrameShot = -1;



    // Use this for initialization of animation cycles and components
    public virtual IEnumerator Start()
    {
        // Layer -1 puts these locomotion loops below the default layer 0, so clips on layer 0 such
        // as the hit reaction take precedence over them.
        animation["walk_fast"].layer = -1;
        animation["walk_slow"].layer = -1;
        animation["run1"].layer = -1;
        animation["crawl"].layer = -1;
        animation["stand"].layer = -1;

        // RunWalkRange must come before WalkSet, which picks a walk speed only when run was not
        // chosen.
        RunWalkRange();
        WalkSet(); // selecting walk speed

        ai_follow_script = (AIFollow)GetComponent(typeof(AIFollow));
		target_object = GameObject.Find("Player");
        ai_follow_script.target = target_object.transform;
      
        ai_main = GameObject.Find("ai_main");
        ai_main_script = (AI_MAIN)ai_main.GetComponent(typeof(AI_MAIN));


        if (crawl)
        {
            animation.CrossFade("crawl"); //first animation
            ai_follow_script.speed = 0.5f;
            yield return new WaitForSeconds(7f); //wait 7 sec
            crawl = false;
        }


        if (!crawl && stand) //if not crawl and stand is true
        {
            ai_follow_script.enabled = false;
            animation.CrossFade("stand"); //other animation
            yield return new WaitForSeconds(2); //wait 2 sec
            stand = false;
        }


        // Copies the hit clip as reaction_run and limits it to the spine and its children, so the
        // hit plays on the upper body while the legs keep moving.
        animation.AddClip(animation["zombie_hit"].clip, "reaction_run");
        animation["reaction_run"].AddMixingTransform(transform.Find("mixamorig:Hips/mixamorig:Spine"));

        animation["zombie_hit"].wrapMode = WrapMode.Once;
        animation["reaction_run"].wrapMode = WrapMode.Once;

    }

	// Update is called once per frame
	public virtual void  Update()
	{

        if (alive)
        {
            if (!ai_main_script.player_die)
            {
                distance = Vector3.Distance(target_object.transform.position, transform.position);

                // Within attack_distance (1.5 by default) the zombie turns toward the player,
                // keeping only yaw, stops following and attacks.
                if (distance < attack_distance)
                {
                    Vector3 targetPosition = target_object.transform.position;
                    Quaternion lookRotation = Quaternion.LookRotation(targetPosition - transform.position, Vector3.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y);
                    ai_follow_script.enabled = false;
                    Attack();
                }
                else
                    if (!crawl && !stand) Move();
            }
            else
            {
                ai_follow_script.enabled = false;
                animation.CrossFade("idle");
            }
        }
        else
        {
            ai_main_script.zombie = ai_main_script.zombie - 1; // decrease zombie count while destroy

            // Unity defers Destroy to the end of the frame, so this transform is still valid for
            // spawning and posing the corpse below; the count above frees a spawn slot in AI_MAIN.
            Destroy(gameObject);

            Transform Die_zombie = (Transform)Instantiate(die_zombie, transform.position, transform.rotation);
            CopyTransformsRecurse(transform, Die_zombie);

        } //dead

    }


    public virtual void  ApplyDamage( float damage_zombie  )
	{
        // With the default life of 3 and damage of 1, the first two hits play a random hit sound
        // and the reaction, and the third sets alive to false.
        life -= damage_zombie;

        if (life > 0)
        {
            audio.PlayOneShot(this.zombie_hit[UnityEngine.Random.Range(0, this.zombie_hit.Length)]);
            animation.CrossFadeQueued("reaction_run", 0.8f, QueueMode.PlayNow);
        }
        else
        {
            alive = false;
        }
    }



    /// <summary>
    /// Copies world position and rotation from scr onto dst, then recurses into each child of dst
    /// whose name matches a direct child of scr; unmatched children keep their own pose.
    /// </summary>
    public static void CopyTransformsRecurse(Transform scr , Transform dst )
	{
		dst.position = scr.position;
		dst.rotation = scr.rotation;
		
		foreach (Transform child  in dst)
		{
			Transform curSrc = scr.Find(child.name);
			if(curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}

	public virtual void  RunWalkRange()
	{
		// Range(0,4) yields 0 to 3, so one zombie in four runs.
		int rand = UnityEngine.Random.Range(0,4); //random rule for walk or run
		if(rand==1)
		{
			run=true;

			audio.clip = run_audio[UnityEngine.Random.Range(0,run_audio.Length)];
		  	audio.Play();
		}
	}
	
	public virtual void  WalkSet ()
	{
		if(!run){
		//walking speed
		int rand = UnityEngine.Random.Range(0,2);
		if(rand==1)
		walk_anim=1;	//fast
		else
		walk_anim=2;	//slow

		audio.clip = walk_audio[UnityEngine.Random.Range(0,walk_audio.Length)];
		audio.Play();}
	}
	
	public virtual void  Move ()
	{
        ai_follow_script.enabled = true;
        if (run)
            {
                ai_follow_script.speed = 2.5f; //run
                animation.CrossFade("run1");
            }
            else
            {
                if (walk_anim == 1)
                {
                    ai_follow_script.speed = 1.2f; //walk fast
                    animation.CrossFade("walk_fast");
                }
                else
                {
                    ai_follow_script.speed = 0.3f; //walk slow
                    animation.CrossFade("walk_slow");
                }
            }
	}
	
	public virtual void  Attack ()
	{
		//cooldown
    if (Time.time - attackRate > nextFireTime)
        nextFireTime = Time.time - Time.deltaTime;

    // Keep firing until we used up the fire time
    while (nextFireTime < Time.time)
    {
        AttackOneShot();
        nextFireTime += attackRate;
    }
	}
	
	public virtual void  AttackOneShot ()
	{
		//another anim
        m_LastFrameShot = Time.frameCount;
        enabled = true;
        
		animation.CrossFadeQueued("walk_fast", 0.5f, QueueMode.PlayNow);

        //damage random
		damage_player = UnityEngine.Random.Range(15,25);
		
        target_object.SendMessageUpwards("ApplyDamagePlayer", damage_player,SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void  Main ()
	{
	}
	
}
