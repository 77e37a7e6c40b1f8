/*
 * Switches between a skills list and a notes list: activateNotes hides the skills view and shows
 * the notes view with its header button, and deactivateNotes reverses all three.
 */
using UnityEngine;

public class TestDisable : MonoBehaviour {
	public GameObject headerButton;
	public GameObject scrollViewSkills;
	public GameObject scrollViewNotes;

	public void activateNotes(GameObject go)
	{
		Debug.Log(go.name);
		scrollViewSkills.SetActive(false);
		headerButton.SetActive(true);
		scrollViewNotes.SetActive(true);
	}

	public void deactivateNotes(GameObject go)
	{
		scrollViewSkills.SetActive(true);
		headerButton.SetActive(false);
		scrollViewNotes.SetActive(false);
	}	
}
