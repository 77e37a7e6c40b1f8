/*
 * Chooses a jump sprite from the current level and chapter, then bobs it up and down between two
 * heights.
 */
using UnityEngine;

public class B_AnimalJumpScript : MonoBehaviour {

	bool toggle;
	float t;

	public Sprite[] jumpSprites;

	// Use this for initialization
	void Start ()
	{
		toggle = false;
		t = 0f;
		// Two levels share one sprite: levels 1–2 give 1, and levels 3–4 give 2.
		int namenum = GState.levelNum /2 + 1 ;
		// When the chapter's animalStartIndex is 1, the first eight sprites are used; otherwise
		// the sprite comes from the second block of eight.
		if ( GRead.animalStartIndex [GState.chapterNum - 1]== 1)//land pic
		{
			this.GetComponent<SpriteRenderer> ().sprite = jumpSprites [namenum - 1];
		} else
		{
			this.GetComponent<SpriteRenderer> ().sprite = jumpSprites [namenum - 1 + 8];
		}
			
	}
	void Update ()
	{
		if (toggle) {
			// Lerping by 4×deltaTime eases the sprite toward y −2.4 or −2 without ever snapping
			// exactly onto it.
			this.transform.position = Vector3.Lerp (this.transform.position, new Vector3 (this.transform.position.x, -2.4f, this.transform.position.z), 4f * Time.deltaTime);
		} else {
			this.transform.position = Vector3.Lerp (this.transform.position, new Vector3 (this.transform.position.x, -2f, this.transform.position.z), 4f * Time.deltaTime);
		}
		t += Time.deltaTime;
		// Every 0.3 s the target height flips, which produces the bob.
		if (t > 0.3f)
		{
			t = 0f;
			toggle = !toggle;
		}
	}
}
