/*
 * Pools fish or coral objects under this emitter for the current level and releases one at each
 * spawn interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_FishEmitter : MonoBehaviour 
{
	List<GameObject> fishies;
	public GameObject[] levelFish;
	public GameObject corals;
	
	int i;
	float timer, spawnRate;

	void Start () 
	{
		fishies = new List<GameObject>();
		// Used only for even levels, where level 4 gives 2.
		int namenum = GState.levelNum / 2;
		// When the chapter's animalStartIndex is 0, ten copies of the fish for this exact level
		// are pooled, released every 1 s.
		if(GRead.animalStartIndex [GState.chapterNum - 1 ] == 0 )
		{
			for(i=0; i<10 ; i++)
			{
				GameObject temp = GameObject.Instantiate(levelFish[GState.levelNum-1]);
				temp.SetActive(false);
				fishies.Add(temp);
				temp.transform.parent = this.gameObject.transform;
			}
			spawnRate = 1f;
		}
		else if(GState.levelNum % 2 == 0)
		{
			for(i=0; i<10 ; i++)
			{
				GameObject temp;
				// Even level 4 picks levelFish[17] for land chapters and levelFish[25] otherwise,
				// released every 0.7 s.
				if (GRead.animalStartIndex [GState.chapterNum - 1] == 1) {//Land pic
					temp = GameObject.Instantiate (levelFish [16 + namenum - 1]);
					
				} else {
					temp = GameObject.Instantiate (levelFish [24 + namenum - 1]);
				}
				temp.SetActive(false);
				fishies.Add(temp);
				temp.transform.parent = this.gameObject.transform;
			}
			spawnRate = 0.7f;
		}
		else if(GState.levelNum % 2 == 1)
		{
			// Odd levels pool twenty coral copies, released every 0.6 s.
			for(i=0; i<20 ; i++)
			{
				GameObject temp = GameObject.Instantiate(corals);
				temp.SetActive(false);
				fishies.Add(temp);
				temp.transform.parent = this.gameObject.transform;
			}
			spawnRate = 0.6f;
		}

		timer = 0f;
	}
	
	void Update () 
	{
		timer+=Time.deltaTime;
		if(timer>spawnRate)
		{
			timer = 0f;
			// Activates the first inactive object, and skips the tick if all are active.
			for(i=0; i<fishies.Count; i++)
			{
				if(fishies[i].activeInHierarchy==false)
				{
					fishies[i].SetActive(true);
					break;
				}
			}
		}
	}
}
