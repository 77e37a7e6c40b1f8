/*
 * Handles touch feedback and actions for the chapter-page buttons.
 */
using UnityEngine;

public class B_ChapterPageButtons : MonoBehaviour, ITouchable3D
{
	public string buttonName;
	public A22_ChapterSelectScript chapterSelectScript;

	//scale
	Vector3 normal;
	/// <summary>
	/// Scale while pressed, 90% of the scale captured in Start.
	/// </summary>
	Vector3 shrunk;

	public AudioClip buttonPressedSnd;

	// Use this for initialization
	void Start () 
	{
		// The scale in place at Start is treated as the resting scale.
		normal = new Vector3(this.transform.localScale.x, this.transform.localScale.y, 1);
		shrunk = new Vector3(this.transform.localScale.x*0.9f, this.transform.localScale.y*0.9f, 1);
	}

	void Update()
	{
		// Escape, which is the Android back key, triggers the button only when buttonName is
		// "back".
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(buttonName == "back")
				buttonActivated();
		}
	}

	//touches
	public void OnTouchBegan()
	{
		if (GState.gameSound)
		{
			// The sound plays only when game sound is on, and it needs an AudioSource on this
			// object.
			this.GetComponent<AudioSource>().PlayOneShot(buttonPressedSnd, 1f);
		}
		this.transform.localScale = shrunk;
	}
	/// <summary>
	/// The action fires on release, after the scale is restored.
	/// </summary>
	public void OnTouchEnded()
	{
		this.transform.localScale = normal;
		buttonActivated();
	}
	public void OnTouchMoved()
	{
		this.transform.localScale = shrunk;
	}
	public void OnTouchStayed()
	{
		this.transform.localScale = shrunk;
	}
	/// <summary>
	/// Releasing or moving elsewhere restores the scale without firing the action.
	/// </summary>
	public void OnTouchEndedAnywhere()
	{
		this.transform.localScale = normal;
	}
	public void OnTouchMovedAnywhere()
	{
		this.transform.localScale = normal;
	}
	public void OnTouchStayedAnywhere()
	{
	}

	//actions
	void buttonActivated()
	{
		if(buttonName == "button Leaderbaord")
		{
			GState.sendAnalytic("Buttons","A22_ChapterSelectScript","Leaderbaord");
			chapterSelectScript.LeaderboardPopUpButtonClicked();
		}

		if(buttonName == "button learning")
		{
			GState.sendAnalytic("Buttons","A22_ChapterSelectScript","learningLeaderbaord");
			chapterSelectScript.LearningCurrencyButtonClicked();
		}
		if(buttonName == "button knowledge")
		{
			GState.sendAnalytic("Buttons","A22_ChapterSelectScript","knowledgeLeaderbaord");
			chapterSelectScript.KnowledgeCurrencyButtonClicked();
		}

		if(buttonName == "button share")
		{
			GState.sendAnalytic("Buttons","A22_ChapterSelectScript","share");
			chapterSelectScript.ShareButtonClicked();
		}

		if(buttonName == "button logout")
		{
			GState.sendAnalytic("Buttons","A22_ChapterSelectScript","logout");
			chapterSelectScript.SignOutClicked();
		}
	}

}
