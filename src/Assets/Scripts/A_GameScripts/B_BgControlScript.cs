/*
 * Scrolls three paired layers left at different speeds and wraps each copy behind its partner to
 * form endless strips. Start places both copies of each pair side by side and gives them a
 * Rigidbody2D velocity. Update then checks each copy's local x each frame. Background and waves
 * move −2 and −2.5 units/s with a width of about 7.67. Land is optional and moves −2.3 units/s
 * with a width of 9.57.
 */
using UnityEngine;

public class B_BgControlScript : MonoBehaviour 
{
	public GameObject bg1, bg2, wave1, wave2, land1, land2;

	// Use this for initialization
	void Start () 
	{
		bg1.transform.position = new Vector3(-5f, -3.8f, 9.5f);
		bg2.transform.position = new Vector3(2.673f, -3.8f, 9.5f);
		bg1.GetComponent<Rigidbody2D>().velocity = new Vector2(-2f, 0f);
		bg2.GetComponent<Rigidbody2D>().velocity = new Vector2(-2f, 0f);

		wave1.transform.position = new Vector3(-5f, -3.53f, 8.4f);
		wave2.transform.position = new Vector3(2.679f, -3.53f, 8.4f);
		wave1.GetComponent<Rigidbody2D>().velocity = new Vector2(-2.5f, 0f);
		wave2.GetComponent<Rigidbody2D>().velocity = new Vector2(-2.5f, 0f);

		// Only land1 is null-checked, so land2 must be assigned whenever land1 is.
		if(land1!=null)
		{
			land1.transform.position = new Vector3(0f, -4.62f, 9.46f);
			land2.transform.position = new Vector3(9.57f, -4.62f, 9.46f);
			land1.GetComponent<Rigidbody2D>().velocity = new Vector2(-2.3f, 0f);
			land2.GetComponent<Rigidbody2D>().velocity = new Vector2(-2.3f, 0f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		//restart loop for backgrounds, waves and land
		if(bg1.transform.localPosition.x<-7.7f)
			bg1.transform.localPosition = new Vector3(bg2.transform.localPosition.x+7.67f, -3.8f, 9.5f);

		// Each copy is re-placed one width to the right of its partner. For example, when bg1
		// passes −7.7 while bg2 is at about 0, bg1 moves to about 7.67, so no gap opens.
		if(bg2.transform.localPosition.x<-7.7f)
			bg2.transform.localPosition = new Vector3(bg1.transform.localPosition.x+7.67f, -3.8f, 9.5f);

		if(wave1.transform.localPosition.x<-7.7f)
			wave1.transform.localPosition = new Vector3(wave2.transform.localPosition.x+7.679f, -3.53f, 8.4f);

		if(wave2.transform.localPosition.x<-7.7f)
			wave2.transform.localPosition = new Vector3(wave1.transform.localPosition.x+7.679f, -3.53f, 8.4f);

		if(land1!=null)
		{
			// Land uses its own width, 9.57, for both the threshold and the offset.
			if(land1.transform.localPosition.x<-9.57f)
				land1.transform.localPosition = new Vector3(land2.transform.localPosition.x+9.57f, -4.62f, 9.46f);

			if(land2.transform.localPosition.x<-9.57f)
				land2.transform.localPosition = new Vector3(land1.transform.localPosition.x+9.57f, -4.62f, 9.46f);
		}
	}
}
