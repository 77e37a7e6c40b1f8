/*
 * A menu lamp icon that pulses endlessly, stays in place only on MENUSCREEN and tells
 * A3_MenuController when it is tapped.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_LampIcon : MonoBehaviour,ITouchable3D {

	private Vector3 scaleIdle;
	private Vector3 currentPos;
	private Vector3 hidePos;
	private Vector3 scalePressed;
	public A3_MenuController menuController;
	
	public List<Sprite> lamps;

	void Start()
	{
		scaleIdle = new Vector3(transform.localScale.x, transform.localScale.y, 1);
		scalePressed = new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f, 1);
		currentPos = transform.position;
		// Hiding moves the icon far below the view instead of deactivating it, so Update keeps
		// running and can bring it back.
		hidePos = new Vector3(0, -100, 0);
		// scaleUp and scaleDown name each other as the iTween oncomplete callback, so the bounce
		// loops forever in 0.5 s steps.
		scaleUp();
		// The value from GState.getGameInt is used directly as an index into lamps, so it must be
		// within the list's range.
		GetComponent<SpriteRenderer>().sprite = lamps[GState.getGameInt(GState.getGameLevel(GState.chapterNum))];
	}


	void scaleUp()
	{
		transform.localScale = scalePressed; 
		iTween.ScaleTo(gameObject, iTween.Hash("scale",scaleIdle, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "scaleDown","oncompletetarget",gameObject));		
	}

	void scaleDown()
	{

		iTween.ScaleTo(gameObject, iTween.Hash("scale",scalePressed, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce, "oncomplete", "scaleUp","oncompletetarget",gameObject));
	}

	void Update()
	{
		// Position is reapplied every frame from the state, so the icon reappears as soon as
		// LevelState returns to MENUSCREEN.
		if(GState.LevelState == GState.eLevelState.MENUSCREEN)
		{
			transform.position = currentPos;
		}
		else
		{
			transform.position = hidePos;
		}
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
		GState.sendAnalytic("Buttons", "s3_MenuScene", "Lamp");
		menuController.lampIconPressed();
	}



}
