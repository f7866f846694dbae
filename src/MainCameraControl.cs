using UnityEngine;

public class MainCameraControl : MonoBehaviour {

	public Camera uiCamera;

	// Use this for initialization
	void Start () {
	
		// Aspect ratio times 1000; 667 corresponds to about 2:3 width to height.
		float rate = ((float)Screen.width/(float)Screen.height)*1000;

		if(rate < 667)
		{
			// For narrower screens, height is set so the visible width stays 480 units, e.g.
			// 640x1136 gives 426.
			Camera.mainCamera.orthographicSize = Screen.height*480/Screen.width * 0.5f;
			uiCamera.orthographicSize = Screen.height*480/Screen.width * 0.5f;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
