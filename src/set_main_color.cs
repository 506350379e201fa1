using UnityEngine;

public class set_main_color : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Receives the BroadcastMessage from the switches; the argument must be a boxed Color.
	/// </summary>
	public void Set_color(object set_color)
	{
		   renderer.material.color = (Color)set_color;
	}
}
