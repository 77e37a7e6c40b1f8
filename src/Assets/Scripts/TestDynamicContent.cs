/*
 * A keyboard test harness for content loaded at run time. A, S, D and F show sprites from myFruit;
 * Space replaces myFruit with every sprite under the Resources folder "slides"; Z reloads a test
 * scene; V loads an audio clip from Resources, and B plays it through the attached AudioSource.
 */
using UnityEngine;

public class TestDynamicContent : MonoBehaviour {
	public GameObject image;
	public AudioClip playDis;
	public Sprite[] myFruit = new Sprite[4];
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A)){
			image.GetComponent<SpriteRenderer>().sprite = myFruit[0];
		}
		
		if(Input.GetKeyDown(KeyCode.S)){
			image.GetComponent<SpriteRenderer>().sprite = myFruit[1];
		}
		
		if(Input.GetKeyDown(KeyCode.D)){
			image.GetComponent<SpriteRenderer>().sprite = myFruit[2];
		}
		
		if(Input.GetKeyDown(KeyCode.F)){
			image.GetComponent<SpriteRenderer>().sprite = myFruit[3];
		}
		
		if(Input.GetKeyDown(KeyCode.Space)){
			myFruit = Resources.LoadAll<Sprite>("slides"); 
			image.GetComponent<SpriteRenderer>().sprite = myFruit[0];
		}
		
		if(Input.GetKeyDown(KeyCode.Z)){
			Application.LoadLevel("TestSceneDynamicContent");
		}
		
		if(Input.GetKeyDown(KeyCode.V)){
			playDis = Resources.Load<AudioClip>("learnSnds/10.1.1");
		}
		
		if(Input.GetKeyDown(KeyCode.B)){
			GetComponent<AudioSource>().PlayOneShot(playDis);
		}
	}
}
