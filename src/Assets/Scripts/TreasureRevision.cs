/*
 * Lists the current chapter's mistake notes as rows cloned from a template, each with its concept
 * number and a blank, tick or cross icon. Update rebuilds the list whenever bDirty is set and
 * leaves for the treasure screen once all four notes of every level count as cleared. A row's
 * button stores its concept in GState and hands over to the menu controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureRevision : MonoBehaviour 
{
	public A3_MenuController menuController;
	public GameObject rowTemplate;
	public float rowHeight;
	public Sprite blankNote, tickNote, crossNote;

	public int conceptsCleared;
	public bool bDirty = true;

	private List<GameObject> rows = new List<GameObject>();

	void Update () 
	{
		if(bDirty)
			listNotes();

		if(conceptsCleared == GRead.totalNumberOfLevels[GState.chapterNum-1]*4)
		{
			GState.bTreasureRevision = false;
			menuController.GotoTreasureScreen();
		}
	}

	// the chapter's mistake notes, counted as A3 counts them
	void listNotes()
	{
		bDirty = false;
		conceptsCleared = 0;
		foreach(GameObject row in rows)
			Destroy(row);
		rows.Clear();

		for(int i=0; i<GRead.totalNumberOfLevels[GState.chapterNum-1]; i++) {
			for(int j=0; j<4; j++) {
				int noteVal = GSave.notes[i,j];
				// A note of zero or less, or 2 (ticked), counts as cleared; any value above zero
				// still gets a row, so ticked notes stay listed.
				if(noteVal <= 0 || noteVal == 2)
					conceptsCleared += 1;
				if(noteVal > 0)
					addRow((i+1) + "." + (j+1), noteVal == 2 ? tickNote : noteVal == 3 ? crossNote : blankNote);
			}
		}
	}

	void addRow(string concept, Sprite status)
	{
		GameObject row = Instantiate(rowTemplate);
		Transform t = rowTemplate.transform;
		row.transform.parent = t.parent;
		row.transform.localPosition = new Vector3(t.localPosition.x, t.localPosition.y - rowHeight*rows.Count, t.localPosition.z);
		row.transform.localScale = t.localScale;
		row.SetActive(true);

		ReviseButton rb = row.GetComponent<ReviseButton>();
		rb.conceptNumber.text = concept;
		rb.statusIcon.sprite2D = status;
		rows.Add(row);
	}

	// a row's button: revise its note, A3 brings us back here
	public void reviseButtonPressed(ReviseButton row)
	{
		GState.bTreasureRevision = true;
		GState.noteValue = row.conceptNumber.text;
		gameObject.SetActive(false);
		menuController.onNotes(int.Parse(GState.noteValue.Split('.')[0]));
	}
}
