/*
 * Shows the path and result strings from EditMe on the game-over screen, and reloads DemoScene on
 * restart.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour
{
	public UILabel winLoseText;
	public UILabel path;


	void Start ()
	{

		path.text = EditMe.path;	

		winLoseText.text = EditMe.winLose;
	}

	public void restartGame ()
	{
		Application.LoadLevel ("DemoScene");
	}
}
