using UnityEngine;

public class level_complete : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays this object's AudioSource, which must be present.
	/// </summary>
	public void Level_complete()
	{
		audio.Play();
	
	}
}
