using UnityEngine;

public class set_color : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The argument must be a boxed Color, otherwise the cast throws.
	/// </summary>
	public void Set_color_main(object set_color_main)
	{
		   renderer.material.color = (Color)set_color_main;
	}
}
