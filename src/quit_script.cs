using UnityEngine;

public class quit_script : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Holding space saves a screenshot every frame, overwriting screen.png.
		if(Input.GetKey("space"))
			Application.CaptureScreenshot("screen.png");
	
	}
}
