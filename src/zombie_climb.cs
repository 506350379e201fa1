using UnityEngine;
using System.Collections;

public class zombie_climb : MonoBehaviour {

	
	public Transform zombie;
	
	/// <summary>
	/// Waits 3.4 seconds for the climb to finish, then swaps this object for the zombie prefab,
	/// placed at height 0.25 on the same x and z.
	/// </summary>
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds (3.4f);
		Destroy(gameObject);
		Transform new_zombie = (Transform)Instantiate(zombie, transform.position, transform.rotation);
		CopyTransformsRecurse (transform, new_zombie);
		new_zombie.position = new Vector3(transform.position.x , 0.25f , transform.position.z );
	}
	
	// Update is called once per frame
	void  Update () {
	
	}
	/// <summary>
	/// Copies position and rotation onto dst, then recurses into each child of dst that has a
	/// same-named child in scr.
	/// </summary>
	static public void CopyTransformsRecurse(Transform scr , Transform dst)
	{
		dst.position = scr.position;
		dst.rotation = scr.rotation;
		foreach(Transform child in dst)
		{
			// Match the transform with the same name 
			var curSrc = scr.Find(child.name);
			if(curSrc)
			{
				// And do the same for the children
				CopyTransformsRecurse(curSrc, child);
			}
		}
	
	}
}
