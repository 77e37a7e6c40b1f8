/*
 * Holds the status icon and concept-number label that a revise button displays.
 */
using UnityEngine;

public class ReviseButton : MonoBehaviour 
{

	public UI2DSprite statusIcon;
	public UILabel conceptNumber;
}
