/*
 * A story-screen button. It records its scale as idle, shrinks to 90% while pressed, and on
 * release dispatches on its GameObject name (Next, Back or Skip) to A_Story with an analytics
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_StoryBtns : MonoBehaviour, ITouchable3D {


	public A_Story storyController;
	Vector3 scaleIdle;
	Vector3 scalePressed;


	void Start()
	{
		// Idle keeps the original z, while the pressed scale sets z to 1.
		scaleIdle = transform.localScale;
		scalePressed = new Vector3(scaleIdle.x * 0.9f, scaleIdle.y * 0.9f, 1);
	}

	public void OnTouchBegan()
	{
		transform.localScale = scalePressed; 
	}

	public void OnTouchEnded()
	{
		transform.localScale = scaleIdle; 
		triggerHere();
	}
	
	
	public void OnTouchMoved()
	{
		transform.localScale = scalePressed; 
	}
	
	
	public void OnTouchStayed()
	{
		transform.localScale = scalePressed; 
	}
	
	
	public void OnTouchEndedAnywhere()
	{
		transform.localScale = scaleIdle; 
	}
	
	
	public void OnTouchMovedAnywhere()
	{
		transform.localScale = scaleIdle; 
	}
	
	
	public void OnTouchStayedAnywhere()
	{
	}




	public void triggerHere()
	{
		// A name that matches none of the three cases does nothing.
		switch(gameObject.name)
		{
		case "Next":
			GState.sendAnalytic("Buttons", "s2_5_story","Next");
			storyController.nextPressed();
			break;
		case "Back":
			GState.sendAnalytic("Buttons", "s2_5_story","Previous");
			storyController.backPressed();
			break;
		case "Skip":
			GState.sendAnalytic("Buttons", "s2_5_story","Skip");
			storyController.skipPressed();
			break;
		}
	}
}
