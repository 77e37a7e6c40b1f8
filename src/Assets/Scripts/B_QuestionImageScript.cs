/*
 * Each frame it looks up (levelNum, currentQuestionNum) in GSave.qImageDict. If the key is found,
 * it shows the matching sprite from qImageSpriteList in questionBox and moves this object's text
 * up to y 3.8, anchored at its top. Otherwise it clears the image and centres the text at y 2.5.
 */
using UnityEngine;

public class B_QuestionImageScript : MonoBehaviour {
	
	public GameObject questionBox;
	public Sprite q1;

	void Start()
	{
		questionBox.GetComponent<SpriteRenderer>().sprite = null;
	}
	// Update is called once per frame
	void Update () {
		int level = GState.levelNum;
		int qnum = GState.currentQuestionNum;
	
		QImageTuple qImg = new QImageTuple(level, qnum);
		if(GSave.qImageDict.ContainsKey(qImg))
		{
			int index = GSave.qImageDict[qImg];
			setImage(GSave.qImageSpriteList[index]);
		}
		else
		{
			resetImg();
		}
	}

	void setImage(Sprite s)
	{		
		questionBox.GetComponent<SpriteRenderer>().sprite = s; 
		// The top anchor plus the higher y keep the question text above the image.
		GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
		transform.position = new Vector3(transform.position.x, 3.8f, transform.position.z);
	}

	void resetImg()
	{
		questionBox.GetComponent<SpriteRenderer>().sprite = null; 
		GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
		transform.position = new Vector3(transform.position.x, 2.5f, transform.position.z);
	}
}
