using UnityEngine;

public class B_CloudMoveScript : MonoBehaviour 
{
	public float xVel;

	// Use this for initialization
	void Start ()
	{
		this.GetComponent<Rigidbody2D>().velocity = new Vector2(xVel, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//restart loop for this cloud
		if(this.transform.localPosition.x<-7.7f)
			this.transform.localPosition = new Vector3(7.67f, this.transform.localPosition.y, this.transform.localPosition.z);

	}
}
