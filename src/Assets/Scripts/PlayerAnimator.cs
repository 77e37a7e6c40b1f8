/*
 * Plays sprite animations on the SpriteRenderer: swimming loops from Start; jump and going-down
 * play once and hold their last frame until another call.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimator : MonoBehaviour 
{
	public Sprite[] swimFrames, jumpFrames, goingDownFrames;
	public float framesPerSecond;

	private SpriteRenderer sr;

	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
		FinishedGoingDown();
	}

	public void PlayAnim(){
		Play(jumpFrames, false);
	}

	public void PlayGoingDown(){
		Play(goingDownFrames, false);
	}

	public void FinishedGoingDown(){
		Play(swimFrames, true);
	}

	void Play(Sprite[] seq, bool loop)
	{
		// Stopping the running coroutine first keeps two sequences from writing the sprite at
		// once.
		StopAllCoroutines();
		StartCoroutine(AnimatePlayer(seq, loop));
	}

	IEnumerator AnimatePlayer(Sprite[] seq, bool loop)
	{
		for(int i = 0; loop || i < seq.Length; i++)
		{
			sr.sprite = seq[i % seq.Length];
			yield return new WaitForSeconds(1f/framesPerSecond);
		}
	}
}
