/*
 * Fires the bullet by moving this object linearly from startPos to endPos over one second with
 * iTween. When the move completes, it hides the bullet, plays the hit-blast frames once at
 * framesPerSecond, and then hides the hit object.
 */
using UnityEngine;
using System.Collections;

public class BulletEmitter : MonoBehaviour {
	public GameObject bullet;
	public GameObject hitAnim;
	public SpriteRenderer hitBlastSprite;
	public Sprite[] hitBlastFrames;
	public Vector3 startPos;
	public Vector3 endPos;
	public float framesPerSecond;

	int frameCtr;

	public void FireBullet () {
		bullet.SetActive(true);
		transform.localPosition = startPos;
		// iTween calls ShowBlastAnim by its name on completion, so renaming that method breaks the
		// chain.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 1f, "position", endPos, "oncomplete", "ShowBlastAnim", "oncompletetarget", gameObject, "easeType", iTween.EaseType.linear));
	} 

	public void ShowBlastAnim () {
		frameCtr = 0;
		bullet.SetActive(false);
		hitBlastSprite.sprite = hitBlastFrames[frameCtr];
		hitAnim.SetActive(true);
		StartCoroutine (AnimateBlast ());
	}

	IEnumerator AnimateBlast () {
		yield return new WaitForSeconds(1f / framesPerSecond);
		frameCtr++;
		// After the last frame, the hit object is hidden and no further step is started.
		if (frameCtr < hitBlastFrames.Length) {
			hitBlastSprite.sprite = hitBlastFrames[frameCtr];
			StartCoroutine (AnimateBlast ());
		}
		else {
			hitAnim.SetActive(false);
		}
	}
}
