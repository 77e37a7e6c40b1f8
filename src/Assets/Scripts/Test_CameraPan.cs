using UnityEngine;

public class Test_CameraPan : MonoBehaviour {

	public Sprite image1;
	public UI2DSprite ngui;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(Input.GetKeyDown(KeyCode.A))
		{
			// Pressing A swaps the sprite. ngui must be assigned or this throws.
			ngui.sprite2D = image1;
		}
	}
}
