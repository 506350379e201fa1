/*
 * Plays out a dead body: when is_rd is set it plays a random death sound, waits 0.6 seconds and
 * drops blood_floor under position_blood, then, if is_destroy, removes the object after
 * destroy_time seconds, counted from after that wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Destroy_RD : MonoBehaviour
{
    public AudioClip[] die_sound;
    public bool is_rd;
    public Transform blood_floor;
    public Transform position_blood;
    public bool is_destroy=true;
    public float destroy_time=5;
	
	public virtual IEnumerator  Start()
	{
		if(is_rd)
		{

			audio.PlayOneShot(this.die_sound[UnityEngine.Random.Range(0, this.die_sound.Length)]);
			yield return new WaitForSeconds(0.6f);
			
            //blood on floor
            UnityEngine.Object.Instantiate(blood_floor, new Vector3(position_blood.transform.position.x, this.transform.position.y - 0.2f, position_blood.transform.position.z), Quaternion.identity);

        }
        if (is_destroy) Destroy(gameObject, destroy_time);
    }
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  Main ()
	{
	}
	
}
