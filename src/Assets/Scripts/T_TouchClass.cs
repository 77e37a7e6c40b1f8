/*
 * Each frame, raycasts every touch at its world point and forwards the touch phase to any
 * ITouchable3D component on the collider it hits. While exactly one touch is down and it hits such
 * an object, the plain callbacks fire. When that touch leaves the object, the remembered object
 * gets the Anywhere callbacks until the touch ends.
 */
using UnityEngine;

public class T_TouchClass : MonoBehaviour
{
public  static int currTouch = 0;
	
RaycastHit2D rayHitInfo = new RaycastHit2D();

Ray2D ray;
private ITouchable3D touchedObject;
/// <summary>
/// Index of the touch whose Began phase last hit a touchable. It stays 64 until the first Began
/// sets it.
/// </summary>
private int touch2Watch = 64;
void Update()
{
		for (int i = 0; i < Input.touchCount; i++)
{
		currTouch = i;
		rayHitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);	
		if (rayHitInfo && Input.touchCount == 1)
		{
				touchedObject = rayHitInfo.transform.GetComponent(typeof(ITouchable3D)) as ITouchable3D;
				
				if (touchedObject != null)
				{
						switch (Input.GetTouch(i).phase)
						{
				     case TouchPhase.Began:
								touchedObject.OnTouchBegan();
								touch2Watch = currTouch;
								break;
					case TouchPhase.Ended:
								touchedObject.OnTouchEnded();
								break;	
							case TouchPhase.Moved:
							touchedObject.OnTouchMoved();
									break;
									
							case TouchPhase.Stationary:
						touchedObject.OnTouchStayed();
									break;
						}
				 }
		}
		else if (touchedObject != null && touch2Watch == currTouch)
		{
				switch (Input.GetTouch(i).phase)
				{
					
			case TouchPhase.Ended:
								touchedObject.OnTouchEndedAnywhere();
								// Clearing the object stops the Anywhere callbacks until a later
								// touch hits a touchable again.
								touchedObject = null;
								break;	
							case TouchPhase.Moved:
							touchedObject.OnTouchMovedAnywhere();
									break;
									
							case TouchPhase.Stationary:
						touchedObject.OnTouchStayedAnywhere();
									break;
				}
		}
}
}
}
