using UnityEngine;

/// <summary>
/// Adding this component makes Unity add an AudioSource too.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class audio_script : MonoBehaviour {

	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
