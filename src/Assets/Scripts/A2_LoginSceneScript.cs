/*
 * Acts as a touch target: when a touch ends on it, it loads the menu scene. Every other
 * ITouchable3D callback, Start and Update do nothing.
 */
using UnityEngine;
using GooglePlayGames;

public class A2_LoginSceneScript : MonoBehaviour, ITouchable3D 
{
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnTouchBegan()
	{
		
	}
	
	public void OnTouchEnded()
	{
		touched();
	}
	
	public void OnTouchMoved()
	{
		
	}
	
	public void OnTouchStayed()
	{
		
	}
	
	public void OnTouchEndedAnywhere()
	{
		
	}
	
	public void OnTouchMovedAnywhere()
	{
		
	}
	
	public void OnTouchStayedAnywhere()
	{
		
	}
	
	public void touched()
	{	
		Application.LoadLevel("s3_MenuScene");
	}

}
