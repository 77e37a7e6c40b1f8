/*
 * Pans the main camera by one-finger drags. Began records the touch's world point, Moved stores
 * the offset from it, and Ended zeroes the offset. Every frame the camera eases toward its own
 * position minus that offset, clamped to x -15..15 and y -10..10, with z fixed at -10.
 */
using UnityEngine;


public class TestCameraScript : MonoBehaviour
{
	bool isHeld;
	private Vector3 initPos;
	private Vector3 currPos;
	private float yVal;
	private float xVal;
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	if (Input.touches.Length <= 0)
		{
			//No Input.

		}
		else if (Input.touches.Length == 1) //One finger touched
		{
		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
			{
				initPos = Camera.main.ScreenToWorldPoint( Input.GetTouch(i).position );
			}
			
			if (Input.GetTouch(i).phase == TouchPhase.Moved)
			{
			currPos = Camera.main.ScreenToWorldPoint( Input.GetTouch(i).position );
			yVal =currPos.y - initPos.y;
			xVal = currPos.x - initPos.x;
				
			}	
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
			{
			xVal = 0;
			yVal = 0;
			}
		}	
	}
		
			// The target is rebuilt from the current camera position, so a held nonzero offset
			// keeps the camera drifting until Ended zeroes it.
			Vector3 camX = new Vector3(Mathf.Clamp(-xVal+Camera.main.transform.position.x,-15,15) , 
										Mathf.Clamp(-yVal+Camera.main.transform.position.y,-10,10),-10);
		    Camera.main.transform.position =Vector3.Lerp(Camera.main.transform.position,camX ,
															20* Time.deltaTime );
	
	
	
	}

	void OnMouseDown(){
		isHeld = true;
	}
	void OnMouseUp(){
		
		if (isHeld == true) {

			isHeld = false;
		}

	}
	
	void OnMouseExit(){
	if (isHeld == true) {

			isHeld = false;
		}
	}
}
