using UnityEngine;
using System.Collections;

public class zombie_hit : MonoBehaviour {

public AIFollow ai_follow_script;


	// Use this for initialization
	public virtual void Start () {
		// Must be on the same object, otherwise Zombie_Hit fails when it re-enables chasing.
		ai_follow_script = (AIFollow) GetComponent(typeof(AIFollow));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Plays the hit animation for 2 seconds, then goes back to running and turns chasing back on.
	/// </summary>
	public virtual IEnumerator Zombie_Hit () {
		animation.CrossFade("zombie_hit");
		yield return new WaitForSeconds (2);
		animation.CrossFade("running");

		ai_follow_script.enabled = true;
		
	}
}
