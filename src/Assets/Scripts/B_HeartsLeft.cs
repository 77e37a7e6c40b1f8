/*
 * Each frame swaps one heart to the lostHeart sprite according to GState.heartsLeft: at 2 heart1
 * changes, at 1 heart2 and at 0 heart3. Earlier swaps are never undone, and a count of 3 restores
 * nothing.
 */
using UnityEngine;

public class B_HeartsLeft : MonoBehaviour {

	public Sprite lostHeart;
	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;

	void Update () {
	
		if(GState.heartsLeft == 3)
		{

		}
		else if(GState.heartsLeft == 2)
		{
			heart1.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(GState.heartsLeft == 1)
		{
			heart2.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(GState.heartsLeft == 0)
		{
			heart3.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}

	}
}
