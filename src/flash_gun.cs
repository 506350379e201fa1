/*
 * Starting the Flash_Gun coroutine shows the renderer for 0.05 seconds, then hides it again.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class flash_gun : MonoBehaviour
{	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual IEnumerator Flash_Gun()
	{
		renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		renderer.enabled = false;
	}
}
