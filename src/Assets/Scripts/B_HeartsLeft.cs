using UnityEngine;

public class B_HeartsLeft : MonoBehaviour {

	public Sprite lostHeart;
	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;

	void Update () {
	
		if(Xkcd.heartsLeft == 3)
		{

		}
		else if(Xkcd.heartsLeft == 2)
		{
			heart1.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(Xkcd.heartsLeft == 1)
		{
			heart2.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}
		else if(Xkcd.heartsLeft == 0)
		{
			heart3.GetComponent<SpriteRenderer>().sprite = lostHeart;
		}

	}
}
