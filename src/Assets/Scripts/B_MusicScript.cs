/*
 * Plays one looping background clip from Start and sets its volume every frame from GState: 0.7
 * normally, 0.2 on NOTESSCREEN and 0 when music is off. The 0.5 set in Start lasts only until the
 * first Update.
 */
using UnityEngine;

public class B_MusicScript : MonoBehaviour {



	public AudioClip gameSoundLoop;


	void Start ()
	{
		GetComponent<AudioSource>().clip = gameSoundLoop;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().volume = 0.5f;

	}

	void Update () {

		if(GState.gameMusic)
		{
			GetComponent<AudioSource>().volume = 0.7f;
			if(GState.LevelState == GState.eLevelState.NOTESSCREEN)
			{
				GetComponent<AudioSource>().volume = 0.2f;
			}
		}
		else
		{
			GetComponent<AudioSource>().volume = 0f;
		}

	}
}
