using UnityEngine;

public class B_QuestionImageOnlyScript : MonoBehaviour {

	public GameObject questionBox;

	void Start()
	{
		questionBox.GetComponent<SpriteRenderer>().sprite = null;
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

		// Images are keyed by level, question and row. A missing key clears the sprite, so no
		// image from an earlier question lingers.
		QImageTriple qImg = new QImageTriple(level, qnum, row);

		if(GSave.qImageOnlyDict.ContainsKey(qImg))
		{
			int index = GSave.qImageOnlyDict[qImg];
			setImage(GSave.qImageOnlySpriteList[index]);
		}
		else
		{
			resetImg();
		}
	
	}


	void setImage(Sprite s)
	{		
		questionBox.GetComponent<SpriteRenderer>().sprite = s; 

	}
	
	void resetImg()
	{
		questionBox.GetComponent<SpriteRenderer>().sprite = null; 
	}

}
