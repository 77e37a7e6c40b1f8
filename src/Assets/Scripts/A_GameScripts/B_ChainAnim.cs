/*
 * Plays the chain sprites once as a frame animation on a UI sprite, then deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class B_ChainAnim : MonoBehaviour 
{


	public List<Sprite> chains;
    public UI2DSprite chainObject;
    private float time;
    private int len = 0;
    private int cCount = 0;
    // Use this for initialization

    void OnEnable()
    {
        // Every enable restarts the animation from the first frame.
        len = chains.Count;
        chainObject.sprite2D = chains[0];
        time = 0.0f;
        cCount = 0;
    }
	void Update ()
    {
        if(time >= 0f && cCount < len)
        {
            time += Time.deltaTime;
            // One frame advances about every 0.05 s. Once all frames have been shown, the object
            // deactivates.
            if(time > 0.05f)
            {
                chainObject.sprite2D = chains[cCount];
                cCount++;
                time = 0f;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
	}
}
