/*
 * Loops the frames at framesPerSecond from PlayAnim until StopAnim, starting again from the first
 * frame.
 */
using UnityEngine;
using System.Collections;

public class BubbleAnimator : MonoBehaviour {

	public Sprite[] frames;
	public float framesPerSecond;

	SpriteRenderer sr;
	int frameCtr;

	void Start () {
		sr = gameObject.GetComponent<SpriteRenderer>();
		sr.sprite = frames[0];
	}

	public void PlayAnim () {
		frameCtr = 0;
		sr.sprite = frames[frameCtr];
		StartCoroutine(AnimateBubble());
	}

	IEnumerator AnimateBubble () {
		// Each step waits one frame period and then starts the next step, so the loop continues
		// until coroutines are stopped.
		yield return new WaitForSeconds(1f / framesPerSecond);
		frameCtr ++;
		if (frameCtr == frames.Length)
		{
			frameCtr = 0;
		}
		sr.sprite = frames[frameCtr];
		StartCoroutine(AnimateBubble());
	}

	public void StopAnim () {
		StopAllCoroutines();
	}
}
