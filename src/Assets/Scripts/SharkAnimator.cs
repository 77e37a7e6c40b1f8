/*
 * Plays a sprite sequence once on the attached SpriteRenderer. PlayAnim shows the first frame and
 * starts a coroutine that moves to the next frame every 1/framesPerSecond seconds and stops after
 * the last; StopAnim cancels it.
 */
using UnityEngine;
using System.Collections;

public class SharkAnimator : MonoBehaviour 
{
	public Sprite[] frames;
	public float framesPerSecond;
	
	private SpriteRenderer sr;
	private int frameCtr;
	
	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
		sr.sprite = frames[0];
	}
	
	public void PlayAnim(){
		frameCtr = 0;
		sr.sprite = frames[frameCtr];
		StartCoroutine(AnimateShark());
	}
	
	IEnumerator AnimateShark()
	{
		yield return new WaitForSeconds(1f/framesPerSecond);
		frameCtr++;
		if(frameCtr < frames.Length)
		{
			sr.sprite = frames[frameCtr];
			StartCoroutine(AnimateShark());
		}
	}
	
	public void StopAnim(){
		StopAllCoroutines();
	}
}
