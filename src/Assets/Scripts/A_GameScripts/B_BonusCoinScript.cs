/*
 * Collects bonus coins and power-ups when a player boat touches them.
 */
using UnityEngine;

public class B_BonusCoinScript : MonoBehaviour 
{
	public A4_GameController controller;
	public string objName;

	void OnEnable() 
	{

	}
	
	void OnTriggerEnter2D(Collider2D coll) 
	{
		// Matches one of four boat names exactly, including the "(Clone)" suffix that Unity adds
		// to instantiated objects.
		if(coll.gameObject.name=="playerBoat1Brown(Clone)" || coll.gameObject.name=="playerBoat2Pink(Clone)" || coll.gameObject.name=="playerBoat3Green(Clone)" || coll.gameObject.name=="playerBoat4Blue(Clone)")
		{
			if(objName == "bonusCoin")
			{
				// Stopping the body and setting the scale and position before deactivating leaves
				// the object in a fixed state when it is reused.
				this.GetComponent<Rigidbody2D>().velocity = new Vector2 (0, 0);
				this.transform.localScale = new Vector3 (2, 2, 0);
				this.transform.position = new Vector3(this.transform.position.x-0.4f, -1.7f, 0f);
				this.gameObject.SetActive(false);

			}
		}


		if(coll.gameObject.name=="playerBoat1Brown(Clone)" || coll.gameObject.name=="playerBoat2Pink(Clone)" || coll.gameObject.name=="playerBoat3Green(Clone)" || coll.gameObject.name=="playerBoat4Blue(Clone)")
		{
			if(objName == "powerup")
			{
				this.GetComponent<Rigidbody2D>().velocity = new Vector2 (0, 0);
				this.transform.localScale = new Vector3 (2, 2, 0);
				this.transform.position = new Vector3(this.transform.position.x-0.4f, -1.7f, 0f);
				this.gameObject.SetActive(false);
				// Only power-ups notify the controller; coins just disappear.
				controller.powerupCollected();
			}
		}

	}

	/// <summary>
	/// Cancels any pending Invoke calls on this component when it is disabled.
	/// </summary>
	void OnDisable()
	{
		this.CancelInvoke();
	}

}
