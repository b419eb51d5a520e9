using UnityEngine;

public class FullScreen : MonoBehaviour {

	public GUITexture Image;
	
	// Use this for initialization
	void Start ()
    {
        // Sized from the screen once at start; later resizes are not followed.
        Image.guiTexture.pixelInset = new Rect(0.0f, 0.0f, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
