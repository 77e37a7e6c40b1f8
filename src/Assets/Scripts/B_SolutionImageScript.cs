using UnityEngine;

public class B_SolutionImageScript : MonoBehaviour {
	
	public GameObject solutionBox;

	void Start()
	{
		solutionBox.GetComponent<SpriteRenderer>().sprite = null;
	}
	// Update is called once per frame
	void Update () {

		int level = GState.levelNum;
		int qnum = GState.currentQuestionNum;
		int row = GState.rowNum;

		//-1 means that it is a mentor and we should not show any image
		if(row == -1)
		{
			resetImg();
			return;
		}

		// Same lookup as the question-only images, but against the solution dictionary. A missing
		// key or row -1 leaves the box empty.
		QImageTriple qImg = new QImageTriple(level, qnum, row);

		if(GSave.solutionDict.ContainsKey(qImg))
		{
			int index = GSave.solutionDict[qImg];
			setImage(GSave.solutionSpriteList[index]);
		}
		else
		{
			resetImg();
		}
	}
	
	void setImage(Sprite s)
	{		
		solutionBox.GetComponent<SpriteRenderer>().sprite = s; 

	}
	
	void resetImg()
	{
		solutionBox.GetComponent<SpriteRenderer>().sprite = null; 
	}
}
